/*
 * Downloads one file over HTTP with several threads: Start learns the file's length, splits it
 * into byte ranges and fetches each range on its own thread; when every part is in, the whole
 * file is written to LocalDir + FileName + ExtName. Failures land in ListErrorMessages.
 */
namespace DorvaRex.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Threading;

    /// <summary>
    /// Each instance handles one download, and Start must run first: it sets _FileSize, _Parts and
    /// _PartsLeft before any worker thread reads them.
    /// </summary>
    internal class MultiDownLoad
    {
        #region ——字段定义——
        private readonly int _ThreadNum;
        private readonly string _FileUrl;
        private readonly string _LocalDir;
        private readonly string _FileName;
        private readonly string _ExtName;
        private long _FileSize = 0;
        /// <summary>
        /// Bytes received across all workers, added with Interlocked so that concurrent additions
        /// are not lost.
        /// </summary>
        private int _Received = 0;
        /// <summary>
        /// Counts the parts still outstanding; the worker that brings it to zero is the one that
        /// writes the file.
        /// </summary>
        private int _PartsLeft = 0;
        /// <summary>
        /// volatile so that a thread polling IsComplete sees the write made by the worker thread
        /// that finished the file.
        /// </summary>
        private volatile bool _IsComplete = false;
        /// <summary>
        /// One slot per part, filled by index, so the parts are joined in range order whatever
        /// order their threads finish in.
        /// </summary>
        private byte[][] _Parts;
        private readonly List<string> _ListErrorMessages = new List<string>();
        #endregion

        #region ——构造函数——
        public MultiDownLoad(int ThreadNum, string FileUrl, string LocalDir, string FileName, string ExtName)
        {
            // A count of zero or less becomes one thread.
            _ThreadNum = Math.Max(1, ThreadNum);
            _FileUrl = FileUrl;
            _LocalDir = LocalDir;
            _FileName = FileName;
            _ExtName = ExtName;
        }
        #endregion

        #region ——属性定义——
        public string FileUrl { get { return _FileUrl; } }
        public string FileName { get { return _FileName; } }
        public string ExtName { get { return _ExtName; } }
        public long FileSize { get { return _FileSize; } }
        public bool IsComplete { get { return _IsComplete; } }
        public List<string> ListErrorMessages
        {
            // Returns a copy taken under the lock, so a caller can enumerate it while workers keep
            // adding.
            get { lock (_ListErrorMessages) return new List<string>(_ListErrorMessages); }
        }
        /// <summary>
        /// Bytes received so far; the last byte counts only once the file is written, so the
        /// progress bar reaches its end together with IsComplete.
        /// </summary>
        public int DownloadSize
        {
            get
            {
                if (_IsComplete) return (int)_FileSize;
                // Held at _FileSize - 1 until the file is written; e.g. a 500-byte file fully
                // received but not yet written reports 499.
                return (int)Math.Max(0, Math.Min(Thread.VolatileRead(ref _Received), _FileSize - 1));
            }
        }
        #endregion

        #region ——下载操作——
        public void Start()
        {
            try
            {
                // A HEAD request is enough here, because only the length header is needed.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_FileUrl);
                request.Method = "HEAD";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    _FileSize = response.ContentLength;
                // ContentLength is -1 when the header is absent; without a length the ranges can't
                // be split, so this is recorded as an error and no part starts.
                if (_FileSize < 0) throw new WebException("the server did not give the file's length");
            }
            catch (Exception ex)
            {
                AddError(ex);
                return;
            }
            // At least one part and no more parts than bytes; an empty file gives one part.
            int parts = (int)Math.Max(1, Math.Min(_ThreadNum, _FileSize));
            _Parts = new byte[parts][];
            _PartsLeft = parts;
            // e.g. 1000 bytes over 3 parts gives partSize 333 and the ranges 0-332, 333-665 and
            // 666-999; the last part takes the remainder.
            long partSize = _FileSize / parts;
            for (int i = 0; i < parts; i++)
            {
                long from = i * partSize;
                long to = i == parts - 1 ? _FileSize - 1 : from + partSize - 1;
                // Copied inside the loop so that each lambda captures its own index.
                int index = i;
                Thread worker = new Thread(() => DownLoadPart(index, from, to));
                // Background threads don't keep the process alive when it exits.
                worker.IsBackground = true;
                worker.Start();
            }
        }

        private void DownLoadPart(int index, long from, long to)
        {
            try
            {
                byte[] part = new byte[to - from + 1];
                // A zero-length part occurs only for an empty file, where to is -1; it sends no
                // request and is stored as an empty array.
                if (part.Length > 0)
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_FileUrl);
                    // Asks for bytes from..to, both ends inclusive.
                    request.AddRange(from, to);
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    using (Stream stream = response.GetResponseStream())
                    {
                        // A 200 answer would carry the whole file rather than this range, so
                        // anything but 206 is treated as an error.
                        if (response.StatusCode != HttpStatusCode.PartialContent)
                            throw new WebException("the server did not answer the byte range request");
                        int read, offset = 0;
                        // Read may return fewer bytes than asked for, so it loops until the buffer
                        // is full or the stream ends.
                        while (offset < part.Length && (read = stream.Read(part, offset, part.Length - offset)) > 0)
                        {
                            offset += read;
                            Interlocked.Add(ref _Received, read);
                        }
                        if (offset < part.Length)
                            throw new WebException("the connection closed before the part was in");
                    }
                }
                // The part is stored before the decrement, so it is in place when the last thread
                // writes the file.
                _Parts[index] = part;
                if (Interlocked.Decrement(ref _PartsLeft) == 0)
                    WriteFile();
            }
            catch (Exception ex)
            {
                // A failed part never decrements _PartsLeft, so the file is not written and
                // IsComplete stays false.
                AddError(ex);
            }
        }

        private void WriteFile()
        {
            // The path is a plain concatenation, so _LocalDir must end with a separator.
            Directory.CreateDirectory(_LocalDir);
            using (FileStream file = new FileStream(_LocalDir + _FileName + _ExtName, FileMode.Create, FileAccess.Write))
            {
                foreach (byte[] part in _Parts)
                    file.Write(part, 0, part.Length);
            }
            // Set only after the stream is closed, so a reader that sees true finds the whole file
            // on disk.
            _IsComplete = true;
        }

        private void AddError(Exception ex)
        {
            // Locked because several workers can fail at the same time.
            lock (_ListErrorMessages)
                _ListErrorMessages.Add(_FileUrl + ": " + ex.Message);
        }
        #endregion
    }
}
