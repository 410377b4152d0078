/*
 * Holds one game's record as a plain mutable bag of values: numeric id, display name, local and
 * web paths, byte length, MD5 text and two text blocks. Nothing is validated or computed here;
 * every property reads and writes its backing field directly.
 */
namespace DorvaRex.Common
{
    using System.Text;

    internal class FlashInfo
    {
        #region ——字段定义——
        private int _FlashID = 0;
        private string _FlashName = string.Empty;
        private string _LocalPath = string.Empty;
        private string _NetPath = string.Empty;
        private long _FlashLength = 0;
        private string _HashMD5 = string.Empty;
        /// <summary>
        /// Each record starts with its own empty builder, and the getter returns that same
        /// instance, so callers can append text in place; the setter swaps the reference and
        /// accepts null.
        /// </summary>
        private StringBuilder _Introduce = new StringBuilder();
        private StringBuilder _Operate = new StringBuilder();
        #endregion

        #region ——属性定义——
        public int FlashID
        {
            get { return _FlashID; }
            set { _FlashID = value; }
        }
        public string FlashName
        {
            get { return _FlashName; }
            set { _FlashName = value; }
        }
        public string LocalPath
        {
            get { return _LocalPath; }
            set { _LocalPath = value; }
        }
        public string NetPath
        {
            get { return _NetPath; }
            set { _NetPath = value; }
        }
        public long FlashLength
        {
            get { return _FlashLength; }
            set { _FlashLength = value; }
        }
        public string HashMD5
        {
            get { return _HashMD5; }
            set { _HashMD5 = value; }
        }
        public StringBuilder Introduce
        {
            get { return _Introduce; }
            set { _Introduce = value; }
        }
        public StringBuilder Operate
        {
            get { return _Operate; }
            set { _Operate = value; }
        }
        #endregion
    }
}
