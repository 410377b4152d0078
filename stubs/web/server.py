#!/usr/bin/env python3
"""Stand-in for the game web site: a static HTTP server that honours Range requests.

Serves the files under --root (default: www/ beside this file) on 0.0.0.0:--port (default 80).
Python's http.server alone ignores Range; this handler answers 206 with the asked bytes.
"""
import argparse, os, re
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer


class RangeHandler(SimpleHTTPRequestHandler):
    def send_head(self):
        path = self.translate_path(self.path)
        match = re.fullmatch(r'bytes=(\d*)-(\d*)', self.headers.get('Range', '').strip())
        if not match or not os.path.isfile(path):
            return super().send_head()
        size = os.path.getsize(path)
        start, end = match.groups()
        if start:
            first, last = int(start), min(int(end), size - 1) if end else size - 1
        else:
            first, last = max(0, size - int(end or 0)), size - 1
        if first > last or first >= size:
            self.send_response(416)
            self.send_header('Content-Range', f'bytes */{size}')
            self.send_header('Content-Length', '0')
            self.end_headers()
            return None
        f = open(path, 'rb')
        f.seek(first)
        self.send_response(206)
        self.send_header('Content-Type', self.guess_type(path))
        self.send_header('Content-Range', f'bytes {first}-{last}/{size}')
        self.send_header('Content-Length', str(last - first + 1))
        self.send_header('Accept-Ranges', 'bytes')
        self.end_headers()
        self.range_left = last - first + 1
        return f

    def copyfile(self, source, outputfile):
        left = getattr(self, 'range_left', None)
        if left is None:
            return super().copyfile(source, outputfile)
        outputfile.write(source.read(left))
        self.range_left = None


if __name__ == '__main__':
    parser = argparse.ArgumentParser()
    parser.add_argument('--port', type=int, default=80)
    parser.add_argument('--root', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'www'))
    args = parser.parse_args()
    handler = lambda *a, **k: RangeHandler(*a, directory=args.root, **k)
    ThreadingHTTPServer(('0.0.0.0', args.port), handler).serve_forever()
