/*
 * Exercises the layout of the Main window and the title-bar buttons it draws itself without real
 * user input. It calls private handlers such as Main_MouseClick, OnPaint and WndProc through
 * Its.Call and reads private fields with Its.Get. Click passes the form itself as sender, with a
 * left-button event at a point in client coordinates. The tests cover the side-panel toggles, the
 * drawn buttons, resize hit-testing, the tray icon, the About box and the flash control's
 * full-screen mode.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DorvaRex.Common;
using Xunit;

namespace DorvaRex.Tests
{
    [Collection("program")]
    public class WindowTests
    {
        private static void Click(Main main, string handler, int x, int y)
        {
            Its.Call(main, handler, main, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void HidingTheTreeAndTheIntroductionWidensTheFlashArea()
        {
            using (Main main = new Main())
            {
                main.Show();
                MyAxShockwaveFlash flash = Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1");
                int left = flash.Left, width = flash.Width;
                // Hiding the tree moves the flash 200 pixels left and widens it by 200, and the
                // menu item switches to " >> ".
                Its.Call(main, "LeftLeftToolStripMenuItem1_Click", null, EventArgs.Empty);
                Assert.Equal(left - 200, flash.Left);
                Assert.Equal(width + 200, flash.Width);
                Assert.Equal(" >> ", Its.Get<ToolStripMenuItem>(main, "LeftToolStripMenuItem1").Text);
                Its.Call(main, "RightToolStripMenuItem1_Click", null, EventArgs.Empty);
                // Hiding the introduction as well adds 150 more, for 350 over the starting width.
                Assert.Equal(width + 350, flash.Width);
                // Each handler toggles its panel, so calling both again restores the starting
                // bounds.
                Its.Call(main, "RightToolStripMenuItem1_Click", null, EventArgs.Empty);
                Its.Call(main, "LeftLeftToolStripMenuItem1_Click", null, EventArgs.Empty);
                Assert.Equal(left, flash.Left);
                Assert.Equal(width, flash.Width);
            }
        }

        [Fact]
        public void TheFrameButtonsTitleEscAndBorderWorkTheWindow()
        {
            using (Main main = new Main())
            using (Bitmap canvas = new Bitmap(main.Width, main.Height))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                // The buttons are placed where OnPaint draws them; until shown, WindowState is the form's own.
                Its.Call(main, "OnPaint", new PaintEventArgs(g, main.ClientRectangle));
                // formMaxX is set by the OnPaint call above; each click lands 2 pixels into a
                // button at y 2.
                int maxX = Its.Get<int>(main, "formMaxX");
                Click(main, "Main_MouseClick", maxX + 2, 2);
                // The form starts maximized here, so the first click on the maximize button
                // restores it to Normal and the second maximizes it again.
                Assert.Equal(FormWindowState.Normal, main.WindowState);
                Click(main, "Main_MouseClick", maxX + 2, 2);
                Assert.Equal(FormWindowState.Maximized, main.WindowState);
                // A double-click on the title area past formTitleMarginLeft toggles the state the
                // same way; Esc then restores Normal from maximized.
                Click(main, "Main_MouseDoubleClick", Its.Get<int>(main, "formTitleMarginLeft") + 2, 2);
                Assert.Equal(FormWindowState.Normal, main.WindowState);
                Click(main, "Main_MouseDoubleClick", Its.Get<int>(main, "formTitleMarginLeft") + 2, 2);
                Its.Call(main, "Main_KeyUp", main, new KeyEventArgs(Keys.Escape));
                Assert.Equal(FormWindowState.Normal, main.WindowState);

                // Both minimize and close leave the form hidden rather than disposed, so it is
                // shown again before each click.
                foreach (string button in new[] { "formMinX", "formCloseX" })
                {
                    main.Show();
                    Click(main, "Main_MouseClick", Its.Get<int>(main, button) + 2, 2);
                    Assert.False(main.Visible);
                }

                main.Show();
                int w = main.ClientSize.Width, h = main.ClientSize.Height;
                // Each row holds x and y in client pixels, one pixel inside an edge or corner, and
                // then the hit-test code expected back: 13, 14, 16 and 17 for the corners, 10 and
                // 11 for left and right, 12 and 15 for top and bottom.
                int[,] edges = { { 1, 1, 13 }, { w - 2, 1, 14 }, { 1, h - 2, 16 }, { w - 2, h - 2, 17 }, { 1, h / 2, 10 }, { w - 2, h / 2, 11 }, { w / 2, 1, 12 }, { w / 2, h - 2, 15 } };
                for (int i = 0; i < edges.GetLength(0); i++)
                {
                    Point screen = main.PointToScreen(new Point(edges[i, 0], edges[i, 1]));
                    // 0x84 is WM_NCHITTEST; its lParam carries the screen point, with y in the
                    // high 16 bits and x in the low 16.
                    object[] message = { Message.Create(main.Handle, 0x84, IntPtr.Zero, (IntPtr)((screen.Y << 16) | screen.X)) };
                    // WndProc takes the message by reference, so the answer is read back from the
                    // array passed to Its.Call.
                    Its.Call(main, "WndProc", message);
                    Assert.Equal(edges[i, 2], ((Message)message[0]).Result.ToInt32());
                }
            }
        }

        [Fact]
        public void ATrayLeftClickShowsTheWindowAgain()
        {
            using (Main main = new Main())
            {
                main.Show();
                main.Hide();
                // With a null sender, a left click still brings the hidden window back in the
                // Normal state.
                Its.Call(main, "notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.True(main.Visible);
                Assert.Equal(FormWindowState.Normal, main.WindowState);
            }
        }

        [Fact]
        public void AboutShowsTheMessageUnderTheProgramsTitle()
        {
            using (Main main = new Main())
            {
                string title = null;
                // Its.Answer handles the next message box: it records the caption, then clicks
                // Cancel so the modal box closes and the test can go on.
                Its.Answer(box =>
                {
                    title = box.Text;
                    box.Controls.OfType<Button>().Single(button => button.Text == "Cancel").PerformClick();
                });
                // The second entry of the help menu opens the About box.
                Its.Get<ToolStripMenuItem>(main, "帮助ToolStripMenuItem1").DropDownItems[1].PerformClick();
                Assert.Equal(main.Text, title);
            }
        }

        [Fact]
        public void ADoubleClickOnTheFlashAreaTogglesFullScreenAndEscLeavesIt()
        {
            using (Main main = new Main())
            {
                // Starting from Normal lets the test check the return from full screen.
                main.WindowState = FormWindowState.Normal;
                MyAxShockwaveFlash flash = Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1");
                Rectangle before = flash.Bounds;
                // 0x0203 is WM_LBUTTONDBLCLK; sent straight to the flash control, it switches the
                // control to cover its screen and maximizes Main.
                Its.Call(flash, "WndProc", new object[] { Message.Create(IntPtr.Zero, 0x0203, IntPtr.Zero, IntPtr.Zero) });
                Assert.True(flash.IsFullScreen);
                Assert.Equal(Screen.GetBounds(flash), flash.Bounds);
                Assert.Equal(FormWindowState.Maximized, main.WindowState);
                // Escape, sent as a WM_KEYDOWN (0x0100) through ProcessCmdKey, restores the saved
                // bounds and the Normal window state.
                Its.Call(flash, "ProcessCmdKey", Message.Create(IntPtr.Zero, 0x0100, (IntPtr)Keys.Escape, IntPtr.Zero), Keys.Escape);
                Assert.False(flash.IsFullScreen);
                Assert.Equal(before, flash.Bounds);
                Assert.Equal(FormWindowState.Normal, main.WindowState);
            }
        }
    }
}
