/*
 * Tests Main's two file-menu commands by calling their private handlers through Its, answering the
 * modal dialogs they open and checking what the Flash control was given and what was written to
 * the game log. Each test begins with Its.Clean, so the log holds only the entries that test
 * makes. The web test drives the OpenNetFlash dialog: refused addresses must leave it open with an
 * empty FilePath, and an accepted one is downloaded into Data and played from there.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorvaRex.Common;
using Xunit;

namespace DorvaRex.Tests
{
    /// <summary>
    /// The shared collection gives every class in it one StandIns instance and keeps these tests
    /// from running in parallel with the others that use the same servers, program folder and
    /// static game records.
    /// </summary>
    [Collection("program")]
    public class FileMenuTests
    {
        private readonly StandIns Sites;

        public FileMenuTests(StandIns sites)
        {
            Sites = sites;
        }

        [Fact]
        public void OpenLocalFlashPlaysAndLogsTheChosenFile()
        {
            Its.Clean();
            string chosen = Path.Combine(Sites.WebRoot, "games", "1.swf");
            using (Main main = Its.LoadedMain())
            {
                main.Show();
                // Queued before the handler runs, because the handler blocks in the modal open
                // dialog until this answer enters the path and presses Open.
                Its.Answer(dialog =>
                {
                    // The only combo box with empty text is taken as the file-name field.
                    dialog.Controls.OfType<ComboBox>().Single(box => box.Text == "").Text = chosen;
                    dialog.Controls.OfType<Button>().Single(button => button.Text == "Open").PerformClick();
                });
                Its.Call(main, "打开本地FlashToolStripMenuItem2_Click", null, EventArgs.Empty);
                Assert.Equal(chosen, Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1").Movie);
                // A log entry is split on '|', and its second field holds the path that was
                // played.
                Assert.Equal(chosen, FlashDownLoad.GetGameLog().Single().Split('|')[1]);
            }
        }

        [Fact]
        public void OpenWebFlashChecksTheAddressThenDownloadsPlaysAndLogsIt()
        {
            Its.Clean();
            // A copy under a mixed-case name, for the later check that the address keeps its case
            // while the local name does not.
            File.Copy(Path.Combine(Sites.WebRoot, "games", "3.swf"), Path.Combine(Sites.WebRoot, "games", "Race.swf"), true);
            using (Main main = Its.LoadedMain())
            {
                main.Show();
                // A dialog cancelled first leaves nothing waiting to take the next dialog's address.
                Its.Call(main, "打开网络FlashToolStripMenuItem_Click", null, EventArgs.Empty);
                // Cancels the first dialog before a second one is opened.
                Its.Call(Its.Get<OpenNetFlash>(main, "NetFlashDialog"), "BtnEsc_Click", null, EventArgs.Empty);
                Its.Call(main, "打开网络FlashToolStripMenuItem_Click", null, EventArgs.Empty);
                OpenNetFlash dialog = Its.Get<OpenNetFlash>(main, "NetFlashDialog");
                TextBox address = Its.Get<TextBox>(dialog, "txtFlashPath");
                // Each refused address must bring up a message box, closed here, and leave the
                // dialog open with no FilePath.
                foreach (string refused in new[] { "", "http://127.0.0.1/games/3.txt" })
                {
                    bool told = false;
                    address.Text = refused;
                    Its.Answer(box => { told = true; box.Close(); });
                    Its.Call(dialog, "BtnSure_Click", null, EventArgs.Empty);
                    Assert.True(told);
                    Assert.Equal("", dialog.FilePath);
                    Assert.False(dialog.IsDisposed);
                }

                address.Text = "http://127.0.0.1/games/3.swf";
                Its.Call(dialog, "BtnSure_Click", null, EventArgs.Empty);
                // The download is saved under Data with the file's name and the .EvbeVex
                // extension.
                string local = StandIns.BaseDir + "Data\\3.EvbeVex";
                // Until pumps the message loop, so the download's completion can reach the UI.
                Assert.True(Its.Until(() => Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1").Movie == local));
                Assert.Equal(File.ReadAllBytes(Path.Combine(Sites.WebRoot, "games", "3.swf")), File.ReadAllBytes(local));
                Assert.StartsWith("3|" + local + "|", FlashDownLoad.GetGameLog().Single());
                // Pumps for one second with no condition, giving any second log write time to land
                // before the lines are counted.
                Its.Until(() => false, 1);
                Assert.Single(File.ReadAllLines(StandIns.BaseDir + "Game.log"));

                // The address keeps its case; the local name leaves the query out.
                Its.Call(main, "打开网络FlashToolStripMenuItem_Click", null, EventArgs.Empty);
                dialog = Its.Get<OpenNetFlash>(main, "NetFlashDialog");
                Its.Get<TextBox>(dialog, "txtFlashPath").Text = "http://127.0.0.1/games/Race.swf?v=1";
                Its.Call(dialog, "BtnSure_Click", null, EventArgs.Empty);
                // The local name is lowercased and the query string is dropped.
                local = StandIns.BaseDir + "Data\\race.EvbeVex";
                Assert.True(Its.Until(() => Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1").Movie == local));
                Assert.Equal(File.ReadAllBytes(Path.Combine(Sites.WebRoot, "games", "Race.swf")), File.ReadAllBytes(local));
            }
        }
    }
}
