/*
 * Checks two components on their own: how the skinned CustomScrollbar handles mouse presses, drags
 * and out-of-range values, and how MultiDownLoad splits one HTTP file over several threads. Mouse
 * feeds a left-button event at x 5 and a chosen y straight into the bar's protected handler, so no
 * window has to be shown. The download test serves its file from the fixture's web root.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CustomControls;
using DorvaRex.Common;
using Xunit;

namespace DorvaRex.Tests
{
    [Collection("program")]
    public class RuleTests
    {
        private readonly StandIns Sites;

        public RuleTests(StandIns sites)
        {
            Sites = sites;
        }

        private static void Mouse(CustomScrollbar bar, string what, int y)
        {
            Its.Call(bar, what, new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0));
        }

        [Fact]
        public void ScrollBarArrowsChannelEndsAndThumbDragMoveValue()
        {
            using (CustomScrollbar bar = new CustomScrollbar())
            {
                // 150 high with 17-pixel arrows: a 116-pixel channel and a 10-pixel thumb (LargeChange 10 of 0..100).
                bar.Size = new Size(15, 150);
                bar.UpArrowImage = new Bitmap(15, 17);
                bar.DownArrowImage = new Bitmap(15, 17);
                int scrolls = 0;
                // Counting Scroll events tells a real step apart from a press that changes
                // nothing.
                bar.Scroll += delegate { scrolls++; };

                Mouse(bar, "OnMouseDown", 149);
                Assert.Equal(1, bar.Value);
                Mouse(bar, "OnMouseDown", 2);
                // The second up-arrow press at 0 leaves the value as it is and raises no Scroll,
                // so after three presses the count is 2.
                Mouse(bar, "OnMouseDown", 2);
                Assert.Equal(0, bar.Value);
                Assert.Equal(2, scrolls);
                // y 100 falls in the channel below the thumb, so the press pages down by
                // LargeChange: 0 becomes 10.
                Mouse(bar, "OnMouseDown", 100);
                Assert.Equal(10, bar.Value);
                Assert.Equal(3, scrolls);

                // The setter clamps values into 0..100.
                bar.Value = 500;
                Assert.Equal(100, bar.Value);
                bar.Value = -5;
                Assert.Equal(0, bar.Value);

                // y 20 hits the thumb at value 0, because the channel starts at 17. A 53-pixel
                // move over the 106 pixels of thumb travel (116 minus 10) gives 53/106 of 100 =
                // 50.
                Mouse(bar, "OnMouseDown", 20);
                Mouse(bar, "OnMouseMove", 20 + 53);
                Mouse(bar, "OnMouseUp", 20 + 53);
                Assert.Equal(50, bar.Value);
                // Once the button is released, mouse moves no longer drag the thumb.
                Mouse(bar, "OnMouseMove", 140);
                Assert.Equal(50, bar.Value);
            }
        }

        [Fact]
        public void ADownloadWhoseSizeDoesNotDivideByTheThreadsComesBackWholeAndInOrder()
        {
            // 1001 is 3 × 333 + 2, so the parts cannot be equal. i*7 cut to a byte makes each byte
            // differ from its neighbours, so parts joined out of order would fail the comparison.
            byte[] content = Enumerable.Range(0, 1001).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(Path.Combine(Sites.WebRoot, "games", "odd.swf"), content);
            // A unique temp folder per run; the trailing separator is needed because the output
            // path is built as dir + "odd.bin".
            string dir = Path.Combine(Path.GetTempPath(), "dorvarex-odd-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            MultiDownLoad download = new MultiDownLoad(3, "http://127.0.0.1/games/odd.swf", dir, "odd", ".bin");
            download.Start();
            // The size is already known when Start returns.
            Assert.Equal(1001, download.FileSize);
            // Polls up to 100 times at 100 ms, about 10 s, before the checks.
            for (int i = 0; i < 100 && !download.IsComplete; i++)
                Thread.Sleep(100);
            Assert.Empty(download.ListErrorMessages);
            Assert.Equal(content, File.ReadAllBytes(dir + "odd.bin"));
            Assert.Equal(1001, download.DownloadSize);
            Directory.Delete(dir, true);
        }
    }
}
