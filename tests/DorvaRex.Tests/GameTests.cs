/*
 * Tests the category tree in Main: loading a category's games from the database through the data
 * timer, playing a listed game by downloading it while the progress bar follows, playing one
 * already kept in Data, falling back to the web address when the download fails, and replaying
 * from the played node. Main's private handlers are called by name and its fields read through
 * Its. The checks cover the Flash control's Movie, the files in Data, the game log and the Hit
 * column in the database.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorvaRex.Common;
using Xunit;

namespace DorvaRex.Tests
{
    [Collection("program")]
    public class GameTests
    {
        private readonly StandIns Sites;

        public GameTests(StandIns sites)
        {
            Sites = sites;
        }

        /// <summary>
        /// Reads a game's Hit count straight from the database, so a play can be checked against
        /// the count taken before it.
        /// </summary>
        private static int Hits(int flashID)
        {
            return Convert.ToInt32(DbHelper.ExecuteScalar(DbHelper.EvbeVexFlash_ConnectString,
                "SELECT [Hit] FROM [Flash_Lists] WHERE [FlashID]=@FlashID", DbHelper.AddInParameter("@FlashID", flashID)));
        }

        private static void DoubleClick(Main main, TreeNode node)
        {
            // Builds the arguments a left double-click on the node would carry and passes the
            // node's own tree as the sender.
            Its.Call(main, "treeView1_NodeMouseDoubleClick", node.TreeView, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
        }

        /// <summary>Double-clicks a category; the games come in on the data timer's next tick.</summary>
        private static TreeNode OpenCategory(Main main, string typeID)
        {
            TreeNode category = Its.Get<TreeView>(main, "treeView1").Nodes[typeID];
            DoubleClick(main, category);
            // Calling the tick directly makes the games arrive before the caller's assertions run,
            // without waiting for the timer.
            Its.Call(main, "timer_AsycGetData_Tick", main, EventArgs.Empty);
            return category;
        }

        [Fact]
        public void OpeningACategoryListsItsGamesMostHitsFirstWithLongTitlesCut()
        {
            Its.Clean();
            using (Main main = Its.LoadedMain())
            {
                TreeNode category = OpenCategory(main, "1");
                // Node names take the form "type|game"; game 2 is expected ahead of game 1 under
                // category 1.
                Assert.Equal(new[] { "1|2", "1|1" }, category.Nodes.Cast<TreeNode>().Select(n => n.Name));
                // The node text is cut short, and the tooltip keeps the full title.
                Assert.Equal("俄罗斯方块经典", category.Nodes[0].Text);
                Assert.Equal("俄罗斯方块经典版之无尽挑战模式", category.Nodes[0].ToolTipText);
                Assert.Equal("连连看", category.Nodes[1].Text);
                // Loading the category stores each game's info in DicFlashInfo, keyed by game id
                // and including its web address.
                Assert.Equal("http://127.0.0.1/games/2.swf", FlashDownLoad.DicFlashInfo[2].NetPath);

                // After a right-click on empty space the tree's menu has no node to act on; "open"
                // on a category (enabled here: Mono raises no right-button MouseClick) does nothing.
                TreeView tree = Its.Get<TreeView>(main, "treeView1");
                // A right-click near the bottom edge, below every node.
                Its.Call(main, "treeView1_MouseClick", tree, new MouseEventArgs(MouseButtons.Right, 1, 5, tree.Height - 5, 0));
                Assert.Null(tree.SelectedNode);
                // These menu calls, first with no node and then with a category selected, must not
                // throw.
                Its.Call(main, "打开FlashToolStripMenuItem_Click", null, EventArgs.Empty);
                Its.Call(main, "展开折叠ToolStripMenuItem_Click", null, EventArgs.Empty);
                Its.Call(main, "timer_AsycGetData_Tick", main, EventArgs.Empty);
                tree.SelectedNode = category;
                Its.Call(main, "打开FlashToolStripMenuItem_Click", null, EventArgs.Empty);

                // A category whose games did not come can be opened again.
                Sites.StopDatabase();
                try
                {
                    TreeNode empty = OpenCategory(main, "2");
                    OpenCategory(main, "2");
                    Assert.Empty(empty.Nodes);
                }
                finally
                {
                    Sites.StartDatabase();
                }
            }
        }

        [Fact]
        public void PlayingAListedGameDownloadsItFollowsWithTheProgressBarPlaysLogsAndCountsIt()
        {
            Its.Clean();
            using (Main main = Its.LoadedMain())
            {
                main.Show();
                TreeNode game = OpenCategory(main, "1").Nodes["1|2"];
                // Taken before the play so that the count can be checked to rise by exactly one.
                int hits = Hits(2);
                MyAxShockwaveFlash flash = Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1");
                ProgressBar progress = Its.Get<ProgressBar>(main, "progressBar1");
                string local = StandIns.BaseDir + "Data\\2.EvbeVex";
                DoubleClick(main, game);
                Assert.True(Its.Until(() => flash.Movie == local));
                byte[] served = File.ReadAllBytes(Path.Combine(Sites.WebRoot, "games", "2.swf"));
                Assert.Equal(served, File.ReadAllBytes(local));
                // Both the progress bar's maximum and its value end at the file's size, which
                // DownloadSize reports only once the file is written.
                Assert.Equal(served.Length, progress.Maximum);
                Assert.Equal(served.Length, progress.Value);
                string introduce = Its.Get<TextBox>(main, "txtIntroduce").Text;
                Assert.StartsWith("俄罗斯方块经典版之无尽挑战模式", introduce);
                Assert.Contains("排满一行即可消除。", introduce);
                Assert.Contains("方向键移动和旋转方块。", introduce);
                Assert.Contains("俄罗斯方块经典|" + local + "|", FlashDownLoad.GetGameLog().First());
                Assert.Equal(hits + 1, Hits(2));
            }
        }

        [Fact]
        public void AGameAlreadyInDataWithTheSiteSizeIsPlayedFromData()
        {
            Its.Clean();
            using (Main main = Its.LoadedMain())
            {
                TreeNode game = OpenCategory(main, "1").Nodes["1|1"];
                string local = StandIns.BaseDir + "Data\\1.EvbeVex";
                // A file that has the site's size but different bytes; it must be played as it is
                // and left unchanged, not fetched again.
                byte[] kept = Enumerable.Repeat((byte)7, (int)new FileInfo(Path.Combine(Sites.WebRoot, "games", "1.swf")).Length).ToArray();
                Directory.CreateDirectory(StandIns.BaseDir + "Data");
                File.WriteAllBytes(local, kept);
                DoubleClick(main, game);
                Assert.Equal(local, Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1").Movie);
                Assert.Equal(kept, File.ReadAllBytes(local));
                Assert.Contains("连连看|" + local + "|", FlashDownLoad.GetGameLog().First());
            }
        }

        [Fact]
        public void AFailedDownloadPlaysTheWebAddress()
        {
            Its.Clean();
            using (Main main = Its.LoadedMain())
            {
                main.Show();
                string url = "http://127.0.0.1:9/games/none.swf";
                // An address that can't be downloaded; the test then waits until the control is
                // given the web address itself.
                main.DownLoadNetFlash(10, url, StandIns.BaseDir + "Data\\", "none", ".EvbeVex");
                Assert.True(Its.Until(() => Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1").Movie == url));
                Assert.NotEmpty(Its.Get<MultiDownLoad>(main, "MyMultiDownLoad").ListErrorMessages);
                // Nothing was received, so the progress bar stays at zero.
                Assert.Equal(0, Its.Get<ProgressBar>(main, "progressBar1").Value);
            }
        }

        [Fact]
        public void AGameFromThePlayedNodeIsReplayed()
        {
            Its.Clean();
            string played = Path.Combine(Sites.WebRoot, "games", "3.swf");
            // The log entry is written before Main loads, so the played node "-1" lists this game
            // as soon as the tree is built.
            FlashDownLoad.SetGameLog("小小赛车", played);
            using (Main main = Its.LoadedMain())
            {
                TreeNode game = Its.Get<TreeView>(main, "treeView1").Nodes["-1"].Nodes[0];
                DoubleClick(main, game);
                Assert.Equal(played, Its.Get<MyAxShockwaveFlash>(main, "axShockwaveFlash1").Movie);
            }
        }
    }
}
