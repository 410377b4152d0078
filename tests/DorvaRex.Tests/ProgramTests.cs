/*
 * Drives the DorvaRex main window and the built program end to end. It builds Main in process and
 * reads its private controls through Its.Get, and it also launches separate copies of the
 * executable. Starts counts rows in Soft_StartStat, so a test can see that loading the window
 * records a start. The tests share a database and files through the StandIns fixture, so a test
 * that stops the database must start it again before the next test runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorvaRex.Common;
using Xunit;

namespace DorvaRex.Tests
{
    /// <summary>
    /// xUnit never runs classes in the same collection in parallel, and these tests need that
    /// because they share the database and the program folder.
    /// </summary>
    [Collection("program")]
    public class ProgramTests
    {
        /// <summary>
        /// Shared environment that xUnit passes into the constructor; used here to stop and restart
        /// the database.
        /// </summary>
        private readonly StandIns Sites;

        public ProgramTests(StandIns sites)
        {
            Sites = sites;
        }

        /// <summary>
        /// Tests compare this count before and after a start, so only the difference matters, not
        /// the absolute number of rows.
        /// </summary>
        private static int Starts()
        {
            return Convert.ToInt32(DbHelper.ExecuteScalar(DbHelper.EvbeVexFlash_ConnectString, "SELECT COUNT(*) FROM [Soft_StartStat]"));
        }

        /// <summary>Starts a copy of the program the way the README starts it.</summary>
        private static Process StartCopy()
        {
            ProcessStartInfo info = new ProcessStartInfo(StandIns.BaseDir + "DorvaRex", "DorvaRex.exe");
            // With shell execution off the file is launched directly, and the working directory is
            // set so the copy runs from the program folder.
            info.UseShellExecute = false;
            info.WorkingDirectory = StandIns.BaseDir;
            return Process.Start(info);
        }

        [Fact]
        public void MainShowsItsPartsAndASecondCopyExits()
        {
            using (Main main = new Main())
            {
                main.Show();
                // The condition never holds, so this just waits out the full limit of 1, giving
                // the window and its flash movie time to load before the checks.
                Its.Until(() => false, 1);
                MyAxShockwaveFlash flash = Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1");
                TreeView tree = Its.Get<TreeView>(main, "treeView1");
                Assert.True(main.Visible);
                Assert.Equal(StandIns.BaseDir + "Loading.EvbeVex", flash.Movie);
                Assert.Equal(100, flash.PercentLoaded());
                // The flash area starts exactly where the tree ends, and the introduction box lies
                // wholly to its right.
                Assert.Equal(tree.Left + tree.Width, flash.Left);
                Assert.True(Its.Get<TextBox>(main, "txtIntroduce").Left > flash.Left + flash.Width);
                Assert.True(Its.Get<CustomControls.CustomScrollbar>(main, "customScrollbar1").Visible);
                Assert.True(Its.Get<NotifyIcon>(main, "notifyIcon1").Visible);
                // A " << " toggle sits at each end of the menu, with the two menus between them.
                Assert.Equal(new[] { " << ", "文件", "帮助", " << " },
                    Its.Get<MenuStrip>(main, "menuStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text));
            }

            int starts = Starts();
            using (Process first = StartCopy())
            {
                // The first copy counts its start once its window has loaded.
                Assert.True(Its.Until(() => Starts() > starts, 60));
                // A second copy must exit by itself within 60000 ms while the first keeps running,
                // which shows that only one copy stays open.
                using (Process second = StartCopy())
                    Assert.True(second.WaitForExit(60000));
                Assert.False(first.HasExited);
                // Without this the first copy would keep running after the test.
                first.Kill();
            }
        }

        [Fact]
        public void TreeAtStartHoldsThePlayedGamesThenTheCategoriesAndCountsTheStart()
        {
            Its.Clean();
            string played = StandIns.BaseDir + "Loading.EvbeVex";
            // Two play-log entries are written, but only the first is expected in the tree, so the
            // one at Data\gone.EvbeVex must be left out.
            FlashDownLoad.SetGameLog("连连看", played);
            FlashDownLoad.SetGameLog("gone", StandIns.BaseDir + "Data\\gone.EvbeVex");
            int starts = Starts();
            using (Main main = Its.LoadedMain())
            {
                TreeNodeCollection nodes = Its.Get<TreeView>(main, "treeView1").Nodes;
                // Top-level nodes in order: -1 for the played games, then categories 1 and 2.
                Assert.Equal(new[] { "-1", "1", "2" }, nodes.Cast<TreeNode>().Select(n => n.Name));
                TreeNode game = Assert.Single(nodes[0].Nodes.Cast<TreeNode>());
                Assert.Equal("连连看", game.Text);
                Assert.Equal(played, game.Name);
                Assert.Equal("益智游戏", nodes[1].Text);
                // At start each category holds a single child named Loading instead of its games.
                Assert.All(nodes.Cast<TreeNode>().Skip(1), n => Assert.Equal("Loading", Assert.Single(n.Nodes.Cast<TreeNode>()).Name));
                // Loading Main records exactly one start.
                Assert.Equal(starts + 1, Starts());
            }
        }

        [Fact]
        public void WithNoDatabaseTheTreeHasNoCategories()
        {
            Its.Clean();
            // The finally block restarts the database even when the assertion fails, so later
            // tests in the collection still have it.
            Sites.StopDatabase();
            try
            {
                using (Main main = Its.LoadedMain())
                    Assert.Empty(Its.Get<TreeView>(main, "treeView1").Nodes);
            }
            finally
            {
                Sites.StartDatabase();
            }
        }

        [Fact]
        public void SkinnedScrollBarMovesTheTree()
        {
            using (Main main = new Main())
            {
                CustomControls.CustomScrollbar bar = Its.Get<CustomControls.CustomScrollbar>(main, "customScrollbar1");
                TreeView tree = Its.Get<TreeView>(main, "treeView1");
                // A press 2 pixels above the bottom of the bar lands on the down arrow and steps
                // the value from 0 to 1.
                Its.Call(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, bar.Height - 2, 0));
                Assert.Equal(1, bar.Value);
                // Reads the tree's own native vertical scroll position; SIF_POS asks only for
                // nPos, which must follow the skinned bar to 1.
                Win32API.SCROLLINFO si = new Win32API.SCROLLINFO();
                si.fMask = (uint)Win32API.SIF.SIF_POS;
                Assert.True(Win32API.GetScrollInfo(tree.Handle, (int)Win32API.ScrollBarDirection.SB_VERT, ref si));
                Assert.Equal(1, si.nPos);
            }
        }
    }
}
