/*
 * The user32 calls through which Main moves the category tree with the skinned scroll bar.
 */
namespace DorvaRex.Common
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 0x0115 is the standard Win32 value of the vertical scroll message.
    /// </summary>
    internal enum WindowsMessages
    {
        WM_VSCROLL = 0x0115
    }

    internal class Win32API
    {
        /// <summary>
        /// Sequential layout keeps the field order of the native struct; cbSize must hold the
        /// struct's size before either call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SCROLLINFO
        {
            public uint cbSize;
            public uint fMask;
            public int nMin;
            public int nMax;
            public uint nPage;
            public int nPos;
            public int nTrackPos;
        }

        /// <summary>
        /// The flags are ORed together to choose which SCROLLINFO fields GetScrollInfo fills or
        /// SetScrollInfo applies.
        /// </summary>
        [Flags]
        public enum SIF : uint
        {
            SIF_RANGE = 0x0001,
            SIF_PAGE = 0x0002,
            SIF_POS = 0x0004,
            SIF_DISABLENOSCROLL = 0x0008,
            SIF_TRACKPOS = 0x0010
        }

        public enum ScrollBarDirection
        {
            SB_HORZ = 0,
            SB_VERT = 1
        }

        [DllImport("user32.dll")]
        public static extern bool GetScrollInfo(IntPtr hwnd, int fnBar, ref SCROLLINFO lpsi);

        [DllImport("user32.dll")]
        public static extern int SetScrollInfo(IntPtr hwnd, int fnBar, ref SCROLLINFO lpsi, bool fRedraw);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Packs two 16-bit values into one int, with the low part in the low word; e.g.
        /// MakeLong(5, 2) is 0x00020005. The ushort cast keeps a negative low part out of the high
        /// word, so MakeLong(-1, 0) is 0x0000FFFF.
        /// </summary>
        public static int MakeLong(short lowPart, short highPart)
        {
            return (int)(((ushort)lowPart) | (uint)(highPart << 16));
        }
    }
}
