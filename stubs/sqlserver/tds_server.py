#!/usr/bin/env python3
"""Stand-in for SQL Server: a small server speaking TDS 7.4 that stores its data in SQLite.

It loads the given T-SQL scripts (batches separated by GO; CREATE PROCEDURE is kept and run on
call), then answers SQL batches, sp_executesql with its parameters and stored procedure calls with
theirs, returning rows with their column types and the row counts. It answers PRELOGIN with
encryption "not supported", so the client's LOGIN7 comes in the clear; the login is not checked.

    python3 tds_server.py [--host 127.0.0.1] [--port 1433] script.sql [more.sql ...]
"""
import argparse, datetime, re, socketserver, sqlite3, struct, threading

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])      # Latin1_General, case-insensitive
DONE_MORE, DONE_ERROR, DONE_COUNT = 0x01, 0x02, 0x10
PROC_RE = re.compile(r'^\s*CREATE\s+PROC(?:EDURE)?\s+([\[\]\w.]+)\s*\(?(.*?)\)?\s+AS\s+(.*)$', re.I | re.S)
PARAM_RE = re.compile(r'@(\w+)')


def bare_name(name):
    return name.replace('[', '').replace(']', '').split('.')[-1].lower()


def statements(sql):
    """Splits a batch into the statements SQLite runs one at a time."""
    found, current = [], ''
    for line in sql.splitlines(True):
        current += line
        if sqlite3.complete_statement(current):
            found.append(current.strip())
            current = ''
    if current.strip():
        found.append(current.strip())
    return [s for s in found if s.strip(' ;\n\t')]


class Database:
    def __init__(self, scripts):
        self.lock = threading.Lock()
        self.conn = sqlite3.connect(':memory:', check_same_thread=False, isolation_level=None)
        self.procs = {}
        for path in scripts:
            with open(path, encoding='utf-8') as f:
                for batch in re.split(r'^\s*GO\s*$', f.read(), flags=re.M | re.I):
                    for result in self.batch(batch, {}):
                        if isinstance(result, Exception):
                            raise result

    def batch(self, sql, params):
        """Runs a batch with params keyed by lower-case name; gives (names, rows, count) for each
        statement, and last the error that ended it, if one did."""
        sql = '\n'.join(l for l in sql.splitlines() if not l.strip().startswith('--'))
        proc = PROC_RE.match(sql)
        if proc:
            body = re.sub(r'^\s*BEGIN\b(.*)\bEND\s*;?\s*$', r'\1', proc.group(3), flags=re.I | re.S)
            self.procs[bare_name(proc.group(1))] = (PARAM_RE.findall(proc.group(2)), body)
            return []
        results = []
        with self.lock:
            for statement in statements(sql):
                used = {n: params.get(n.lower()) for n in PARAM_RE.findall(statement)}
                try:
                    cursor = self.conn.execute(statement, used)
                except sqlite3.Error as e:
                    results.append(e)
                    break
                names = [d[0] for d in cursor.description] if cursor.description else None
                rows = cursor.fetchall() if names else []
                results.append((names, rows, len(rows) if names else max(cursor.rowcount, 0)))
        return results

    def call(self, name, params):
        if name not in self.procs:
            return [Exception("Could not find stored procedure '%s'." % name)]
        names, body = self.procs[name]
        args = {n.lower(): params.get(n.lower()) for n in names}
        return self.batch(body, args)


# ---- reading what the client sends ----

class Reader:
    def __init__(self, data):
        self.data, self.pos = data, 0

    def take(self, n):
        chunk = self.data[self.pos:self.pos + n]
        self.pos += n
        return chunk

    def u8(self): return self.take(1)[0]
    def u16(self): return struct.unpack('<H', self.take(2))[0]
    def u32(self): return struct.unpack('<I', self.take(4))[0]
    def u64(self): return struct.unpack('<Q', self.take(8))[0]
    def text(self, chars): return self.take(chars * 2).decode('utf-16-le')

    def plp(self):
        if self.u64() == 0xFFFFFFFFFFFFFFFF:
            return None
        out = b''
        while True:
            n = self.u32()
            if n == 0:
                return out
            out += self.take(n)

    def value(self):
        """Reads one parameter's TYPE_INFO and value (the types SqlClient sends for int, bit, float,
        datetime, string and byte[] parameters); returns a Python value."""
        t = self.u8()
        if t in (0x26, 0x68, 0x6D, 0x6F):                               # INTN BITN FLTN DATETIMN
            self.u8()
            n = self.u8()
            return decode(t, self.take(n)) if n else None
        if t in (0xE7, 0xEF, 0xA7, 0xAF, 0xA5, 0xAD):                   # character and binary types
            maxlen = self.u16()
            if t not in (0xA5, 0xAD):
                self.take(5)
            if maxlen == 0xFFFF:
                raw = self.plp()
            else:
                n = self.u16()
                raw = None if n == 0xFFFF else self.take(n)
            if raw is None or t in (0xA5, 0xAD):
                return raw
            return raw.decode('utf-16-le' if t in (0xE7, 0xEF) else 'latin-1')
        raise ValueError('parameter type 0x%02X is not supported' % t)


def decode(t, raw):
    if t == 0x26:
        return int.from_bytes(raw, 'little', signed=len(raw) > 1)
    if t == 0x68:
        return raw[0]
    if t == 0x6D:
        return struct.unpack('<d' if len(raw) == 8 else '<f', raw)[0]
    if len(raw) == 4:                                                   # smalldatetime
        days, minutes = struct.unpack('<HH', raw)
        moment = datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, minutes=minutes)
    else:
        days, ticks = struct.unpack('<iI', raw)
        moment = datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3))
    return moment.strftime('%Y-%m-%d %H:%M:%S.%f')[:23]


# ---- writing the answers ----

def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def env_change(kind, new, old):
    body = bytes([kind]) + new + old
    return b'\xE3' + struct.pack('<H', len(body)) + body


def done(token, status, count=0, command=0):
    return bytes([token]) + struct.pack('<HHQ', status, command, count)


def error(message, number=50000):
    body = struct.pack('<iBB', number, 1, 16) + us_varchar(message) + b_varchar('tds_server') + b_varchar('') + struct.pack('<i', 1)
    return b'\xAA' + struct.pack('<H', len(body)) + body


def column_kind(values):
    present = [v for v in values if v is not None]
    if present and all(isinstance(v, int) for v in present):
        return 'int' if all(-2 ** 31 <= v < 2 ** 31 for v in present) else 'bigint'
    if present and all(isinstance(v, (int, float)) for v in present):
        return 'float'
    if present and all(isinstance(v, bytes) for v in present):
        return 'binary'
    return 'text'


def result_set(names, rows):
    kinds = [column_kind([r[i] for r in rows]) for i in range(len(names))]
    out = b'\x81' + struct.pack('<H', len(names))
    for name, kind in zip(names, kinds):
        out += struct.pack('<IH', 0, 0x0001)
        out += {'int': b'\x26\x04', 'bigint': b'\x26\x08', 'float': b'\x6D\x08',
                'binary': b'\xA5\xFF\xFF', 'text': b'\xE7\xFF\xFF' + COLLATION}[kind]
        out += b_varchar(name)
    for row in rows:
        out += b'\xD1'
        for value, kind in zip(row, kinds):
            if kind in ('int', 'bigint', 'float'):
                size = 4 if kind == 'int' else 8
                if value is None:
                    out += b'\x00'
                else:
                    out += bytes([size]) + (struct.pack('<d', value) if kind == 'float' else value.to_bytes(size, 'little', signed=True))
            elif value is None:
                out += b'\xFF' * 8
            else:
                raw = value if kind == 'binary' else str(value).encode('utf-16-le')
                out += struct.pack('<Q', len(raw)) + (struct.pack('<I', len(raw)) + raw if raw else b'') + b'\x00' * 4
    return out


def answer(results, in_proc):
    """Turns a batch's results into tokens; inside a procedure, DONEINPROC then the procedure's end."""
    out, failed = b'', False
    token = 0xFF if in_proc else 0xFD
    for result in results:
        if isinstance(result, Exception):
            out += error(str(result)) + done(token, DONE_ERROR | DONE_MORE)
            failed = True
            break
        names, rows, count = result
        if names:
            out += result_set(names, rows)
        out += done(token, DONE_COUNT | DONE_MORE, count, 0xC1 if names else 0)
    if in_proc:
        return out + b'\x79' + struct.pack('<i', 1 if failed else 0) + done(0xFE, DONE_ERROR if failed else 0)
    return out + done(0xFD, DONE_ERROR if failed else 0)


class Handler(socketserver.BaseRequestHandler):
    def receive(self):
        data, kind = b'', None
        while True:
            header = self.read(8)
            if not header:
                return None, None
            kind, status, length = header[0], header[1], struct.unpack('>H', header[2:4])[0]
            data += self.read(length - 8)
            if status & 0x01:
                return kind, data

    def read(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                return b''
            buf += chunk
        return buf

    def send(self, payload, kind=0x04):
        size = self.packet_size - 8
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        for number, chunk in enumerate(chunks, 1):
            status = 0x01 if number == len(chunks) else 0x00
            self.request.sendall(struct.pack('>BBHHBB', kind, status, len(chunk) + 8, 0, number % 256, 0) + chunk)

    def handle(self):
        self.packet_size = 4096
        db = self.server.db
        while True:
            kind, data = self.receive()
            if kind is None:
                return
            if kind == 0x12:                                     # PRELOGIN
                options = [(0, b'\x0F\x00\x07\xD0\x00\x00'), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
                offset, head, body = 5 * len(options) + 1, b'', b''
                for token, value in options:
                    head += struct.pack('>BHH', token, offset + len(body), len(value))
                    body += value
                self.send(head + b'\xFF' + body)
            elif kind == 0x10:                                   # LOGIN7
                ack = struct.pack('<B', 1) + bytes([0x74, 0x00, 0x00, 0x04]) + b_varchar('tds_server') + bytes([15, 0, 0, 0])
                self.send(env_change(1, b_varchar('flash_db'), b_varchar('master'))
                          + env_change(7, bytes([5]) + COLLATION, b'\x00')
                          + env_change(4, b_varchar('4096'), b_varchar('4096'))
                          + b'\xAD' + struct.pack('<H', len(ack)) + ack + done(0xFD, 0))
            elif kind == 0x01:                                   # SQL batch
                r = Reader(data)
                r.take(r.u32() - 4)
                self.send(answer(db.batch(r.text((len(data) - r.pos) // 2), {}), False))
            elif kind == 0x03:                                   # RPC
                self.send(self.rpc(db, data))
            elif kind == 0x06:                                   # attention
                self.send(done(0xFD, 0x20))

    def rpc(self, db, data):
        r = Reader(data)
        r.take(r.u32() - 4)
        length = r.u16()
        name = r.u16() if length == 0xFFFF else bare_name(r.text(length))
        r.u16()
        params = []
        try:
            while r.pos < len(data) and data[r.pos] not in (0x80, 0xFF):
                pname = r.text(r.u8()).lstrip('@')
                r.u8()
                params.append((pname.lower(), r.value()))
        except ValueError as e:
            return answer([e], True)
        if name in (10, 'sp_executesql'):
            return answer(db.batch(params[0][1], dict(params[2:])), True)
        return answer(db.call(name, dict(params)), True)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument('--host', default='127.0.0.1')
    parser.add_argument('--port', type=int, default=1433)
    parser.add_argument('scripts', nargs='+')
    args = parser.parse_args()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    server = socketserver.ThreadingTCPServer((args.host, args.port), Handler)
    server.db = Database(args.scripts)
    print('listening on %s:%d' % (args.host, args.port), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
