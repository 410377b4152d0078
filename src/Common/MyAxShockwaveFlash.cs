/*
 * Extends the Flash ActiveX host control. A left double-click toggles it between its saved bounds
 * and the full bounds of its screen, and Escape returns it from full screen to the saved bounds.
 * Right-button-down messages are swallowed and never reach the control. The public fields hold the
 * state that WndProc and ProcessCmdKey share and that outside code can read.
 */
using System.Windows.Forms;
using AxShockwaveFlashObjects;
namespace DorvaRex.Common
{
    class MyAxShockwaveFlash : AxShockwaveFlash
    {
        /// <summary>
        /// The NoFullScreen fields hold valid bounds only after full screen has been entered at
        /// least once.
        /// </summary>
        public bool IsFullScreen = false;
        public bool IsDoubleClick = false;
        public int NoFullScreenWidth = 0;
        public int NoFullScreenHeight = 0;
        public int NoFullScreenLeft = 0;
        public int NoFullScreenTop = 0;
        public int PlayState = 0;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_CLOSE = 0xF060;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_RESTORE = 0xF120;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int WM_LBUTTONDOWN = 0x0201;
        protected override void WndProc(ref Message m)
        {
            try
            {
                switch (m.Msg)
                {
                    case WM_RBUTTONDOWN:
                        break;
                    // The double-click message is not passed to the base, so the Flash content
                    // never sees it.
                    case WM_LBUTTONDBLCLK:
                        IsDoubleClick = true;
                        if (this.IsFullScreen)
                        {
                            this.IsFullScreen = false;
                            this.Top = this.NoFullScreenTop;
                            this.Left = this.NoFullScreenLeft;
                            this.Width = this.NoFullScreenWidth;
                            this.Height = this.NoFullScreenHeight;
                        }
                        else
                        {
                            this.IsFullScreen = true;
                            // The current bounds are saved before they change, so leaving full
                            // screen restores them exactly.
                            this.NoFullScreenWidth = this.Width;
                            this.NoFullScreenHeight = this.Height;
                            this.NoFullScreenLeft = this.Left;
                            this.NoFullScreenTop = this.Top;
                            // Top and Left are in the parent's client coordinates, while the size
                            // comes from the screen that holds most of the control.
                            this.Top = 0;
                            this.Left = 0;
                            this.Width = Screen.GetBounds(this).Width;
                            this.Height = Screen.GetBounds(this).Height;
                        }
                        break;
                    default:
                        base.WndProc(ref m);
                        break;
                }
            }
            catch
            {
                // Any exception while handling a message drops that message and sets PlayState to
                // 1. Nothing in this class resets it.
                this.PlayState = 1;
            }
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const int WM_KEYDOWN = 0x0100;
            const int WM_SYSKEYDOWN = 0x0104;
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                switch (keyData)
                {
                    // Escape only restores the bounds when in full screen. The base call still
                    // runs, so the key keeps its normal processing.
                    case Keys.Escape:
                        if (this.IsFullScreen)
                        {
                            this.IsFullScreen = false;
                            this.Top = this.NoFullScreenTop;
                            this.Left = this.NoFullScreenLeft;
                            this.Width = this.NoFullScreenWidth;
                            this.Height = this.NoFullScreenHeight;
                        }
                        break;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
