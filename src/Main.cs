/*
 * Runs a borderless, self-skinned Windows Forms window that hosts a Flash player control between a
 * category tree and an introduction box, and plays game files picked from the tree, from disk or
 * from a network address. OnPaint draws the border images and records where the title-bar buttons
 * sit, which Main_MouseClick and Main_MouseDoubleClick then hit-test, while WndProc turns a
 * 5-pixel edge band into resize hit codes. Tree data loads lazily through timer_AsycGetData:
 * AyscTimerAsycGetDataType picks whether the next tick builds the category list (1) or fills a
 * clicked category (2), with CurrSelectNode and TreeViewClickTimes as the shared arguments.
 * Playing a catalog item either plays a cached local file or starts a MultiDownLoad, and
 * timer1OfProgressBar1 then polls the download size or the player's load percentage until the bar
 * is full.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using DorvaRex.Common;

namespace DorvaRex
{
    public class Main : Form
    {
        /*
         *Form框架相关的宏
         */

        /***A.移动窗体的消息宏***/
        private const int WM_NCHITTEST = 0x84;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        /// <summary>
        /// Hit-test codes that WndProc returns for WM_NCHITTEST, so the system resizes the
        /// borderless window when the cursor is in the edge band.
        /// </summary>
        private const int HTLEFT = 10;
        private const int HTRIGHT = 11;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;

        /***B.写死的获取窗体图片宏***/
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created at field initialization rather than in InitializeComponent, which only adds it
        /// to Controls, assigns the initial movie and hooks SizeChanged.
        /// </summary>
        private Common.MyAxShockwaveFlash axShockwaveFlash1 = new DorvaRex.Common.MyAxShockwaveFlash();

        /// <summary>
        /// The three button x positions are rewritten on every OnPaint and read by Main_MouseClick;
        /// they stay 0 until the first paint.
        /// </summary>
        protected int formMinX = 0;
        protected int formMaxX = 0;
        protected int formCloseX = 0;
        //标题栏可移动的起始X点
        protected int formTitleMarginLeft = 0;
        /// <summary>
        /// With formTitleMarginLeft, bounds the x range in which Main_MouseDoubleClick toggles
        /// maximize; both are set in OnPaint from the top corner images.
        /// </summary>
        protected int formTitleMarginRight = 0;

        //绘制顶部图片
        System.Drawing.Image imgTopLeft = DorvaRex.Properties.Resources.topleft;
        System.Drawing.Image imgTopRight = DorvaRex.Properties.Resources.topright;
        System.Drawing.Image imgTopMiddle = DorvaRex.Properties.Resources.topstretch;

        //绘制底部图片
        System.Drawing.Image imgBottomLeft = DorvaRex.Properties.Resources.bottomLeft;
        System.Drawing.Image imgBottonRight = DorvaRex.Properties.Resources.bottomRight;
        System.Drawing.Image imgBottonmMiddle = DorvaRex.Properties.Resources.bottomstretch;

        //绘制左右边框
        System.Drawing.Image imgMiddleLeft = DorvaRex.Properties.Resources.LeftDrag_Mid;
        System.Drawing.Image imgMiddleRight = DorvaRex.Properties.Resources.RightDrag_Mid;

        //右上角按钮
        System.Drawing.Image imgFormMin = DorvaRex.Properties.Resources.skin_btn_min;
        /// <summary>
        /// imgFormMax is reassigned on every paint to either this image or imgFormRestore, so its
        /// Width at click time is that of whichever image was last drawn.
        /// </summary>
        System.Drawing.Image imgFormMax = DorvaRex.Properties.Resources.skin_btn_max;
        System.Drawing.Image imgFormClose = DorvaRex.Properties.Resources.skin_btn_close;
        System.Drawing.Image imgFormRestore = DorvaRex.Properties.Resources.skin_btn_restore;

        /***C.写活的获取窗体图片参数***/
        //左边控件树分类宽度
        private int LeftControlWidth = 200;
        //右边游戏简介宽度
        private int RightContrlWidth = 150;
        //上边与总体的顶端距离
        private int GlobalTop = 63;
        //左侧与总体的左端距离
        private int GlobalLeft = 10;
        //右侧与总体的右端距离
        private int GlobalRight = 10;
        //下侧定义与窗体的底端距离
        private int GlobalBottom = 68;

        //左边操作滚动条时，控制相对于树的左边间距
        private int SrollLeft = 185;

        /*
         *D.自定义实例化函数
         */
        private Common.MultiDownLoad MyMultiDownLoad = null;
        /// <summary>
        /// Chooses what timer1OfProgressBar1_Tick reads: when true it shows
        /// MyMultiDownLoad.DownloadSize, when false the player's PercentLoaded. Set by ChildrenNode
        /// and DownLoadNetFlash, cleared by the tick on completion or error.
        /// </summary>
        private bool IsNeedDown = false;//主要为了标识正在多线程下载时，停止时间器的访问

        /*
         *E.自定义变量
         */
        //左边分类树是否可见
        private bool TreeViewVisible = true;

        //右边的游戏简介是否可见
        private bool IntroduceVisible = true;

        //通过操作时间器获取大数据，初始化化Flash分类
        private int AyscTimerAsycGetDataType = 0;

        //某级节点是否被单击或者双击过
        private int TreeViewClickTimes = 0;

        //当前被单机或者双击过的树的Node
        private TreeNode CurrSelectNode = null;

        /*
         *F.可移动拉伸窗体的消息宏
         */
        private bool isMouseDown;
        /// <summary>
        /// Holds the negated client position of the press, so adding it to the screen cursor
        /// position yields the form Location that keeps the grabbed point under the cursor;
        /// pressing at (40,10) with the cursor at screen (500,300) gives Location (460,290).
        /// </summary>
        private Point mouseOffset;

        /*
         *G.树的双击事件，删除置为绿色的字体
         */
        private int ParentNodeIndex = -1;
        /// <summary>
        /// Index pair of the child node last highlighted by ChildrenNode, kept so its color can be
        /// reset to white on the next pick; -1 means nothing is highlighted yet.
        /// </summary>
        private int ChildNodeIndex = -1;

        /*
         *H.网络Flash
         */
        private DorvaRex.OpenNetFlash NetFlashDialog = null;

        /*
         *I.Flash全屏时窗体是否由普通状态最大化
         */
        private Boolean axShockwaveFlash1IsNormalToMaxsize = false;

        /// <summary>
        /// Same signature as DownLoadNetFlash, so PlayNetFlash can marshal that call onto the UI
        /// thread with Invoke.
        /// </summary>
        private delegate void DelegateDownLoad(int ThreadNum, string DownLoadUrl, string LocalDir, string FileName, string ExtName);

        /**********************************下面为系统构造函数、析构函数、系统重绘、拉伸移动等函数******************************************/
        public Main()
        {
            // Must run before InitMyControl, which positions the controls created here.
            InitializeComponent();
            // ResizeRedraw makes every size change repaint the whole form, so the stretched border
            // images are redrawn to the new size instead of leaving stale edges.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            InitMyControl();
            // The type is set before enabling the timer, so its first tick (Interval 1000 ms)
            // builds the category tree and then switches the timer off.
            AyscTimerAsycGetDataType = 1;
            timer_AsycGetData.Enabled = true;
        }

        /// <summary>
        /// Corners are drawn at their natural size and the middle pieces stretched between them;
        /// the title-bar button positions and drag band computed here are the ones later mouse
        /// handlers test against.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            //绘制父窗体默认效果
            base.OnPaint(e);

            //绘制窗体边缘效果
            Graphics g = e.Graphics;

            //绘制顶部图片
            g.DrawImage(imgTopLeft, 0, 0, imgTopLeft.Width, imgTopLeft.Height);
            // rigthx is where the top-right image begins; the minimize, maximize and close buttons
            // are laid left to right from here, e.g. Width 800 and a 90-pixel corner give rigthx
            // 710, and 30-pixel buttons put maximize at 740 and close at 770.
            int rigthx = this.Width - imgTopRight.Width;
            g.DrawImage(imgTopRight, rigthx, 0, imgTopRight.Width, imgTopRight.Height);

            // The stretched top strip covers the gap between both corners plus 4 pixels of
            // overlap, e.g. 800 - (10 + 90) + 4 = 704.
            int topMiddlewidth = this.Width - (imgTopLeft.Width + imgTopRight.Width) + 4;
            // The title band runs from the end of the top-left image to the start of the top-right
            // image.
            formTitleMarginLeft = imgTopLeft.Width;
            formTitleMarginRight = rigthx;
            g.DrawImage(imgTopMiddle, imgTopLeft.Width, 0, topMiddlewidth, imgTopMiddle.Height);

            //绘制底部Left图片    
            g.DrawImage(imgBottomLeft, 0, this.Height - imgBottomLeft.Height, imgBottomLeft.Width, imgBottomLeft.Height);

            //绘制底部Right图片         
            g.DrawImage(imgBottonRight, this.Width - imgBottomLeft.Width, this.Height - imgBottonRight.Height, imgBottonRight.Width, imgBottonRight.Height);

            //绘制底部Middle图片
            g.DrawImage(imgBottonmMiddle, imgBottomLeft.Width, this.Height - imgBottonmMiddle.Height, this.Width - (imgBottomLeft.Width + imgBottomLeft.Width) + 4, imgBottonmMiddle.Height);

            //绘制Left图片
            g.DrawImage(imgMiddleLeft, 0, imgTopLeft.Height, imgMiddleLeft.Width, this.Height - (imgTopLeft.Height + imgBottomLeft.Height));

            //绘制Right图片
            g.DrawImage(imgMiddleRight, this.Width - imgMiddleRight.Width, imgTopRight.Height, imgMiddleRight.Width, this.Height - (imgTopLeft.Height + imgBottomLeft.Height));

            //绘制FormMin                
            formMinX = rigthx;
            g.DrawImage(imgFormMin, rigthx, 0, imgFormMin.Width, imgFormMin.Height);

            //绘制FormMax
            if (this.WindowState == FormWindowState.Maximized)
            {
                // Shows the restore image while maximized; otherwise the maximize resource is
                // reloaded on each paint.
                imgFormMax = imgFormRestore;
            }
            else imgFormMax = DorvaRex.Properties.Resources.skin_btn_max;
            // Maximize button sits directly after the minimize image; close follows after both
            // widths.
            formMaxX = rigthx + imgFormMin.Width;
            g.DrawImage(imgFormMax, rigthx + imgFormMin.Width, 0, imgFormMax.Width, imgFormMax.Height);

            //绘制FormClose
            formCloseX = rigthx + imgFormMax.Width + imgFormMin.Width;
            g.DrawImage(imgFormClose, rigthx + imgFormMax.Width + imgFormMin.Width, 0, imgFormClose.Width, imgFormClose.Height);
        }

        /// <summary>
        /// 窗体大小被改变时，函数中的代码就会被执行
        /// </summary>
        /// <param name="e">参数e中保存了窗体改变后的大小（Size属性）</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            //执行属性基类属性OnSizeChanged()方法
            base.OnSizeChanged(e);

            // Re-lays out all panels on every size change, including maximize and restore, since
            // InitMyControl derives every size from this.Width and this.Height.
            InitMyControl();
        }

        /*******************************Form拉伸移动相关操作方法开始*********************************/
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            //父类处理消息
            base.WndProc(ref m);
            // The base handler runs first, so its result stays in place for every message and
            // point not matched below, including the interior of the client area.
            switch (m.Msg)
            {
                case WM_NCHITTEST:
                    {
                        //获取鼠标坐标
                        Point point = new Point((int)m.LParam & 0xffff, ((int)m.LParam >> 16) & 0xffff);
                        // LParam of WM_NCHITTEST packs the screen x in the low 16 bits and y in
                        // the high 16 bits; converting to client coordinates lets them be compared
                        // with ClientSize.
                        point = this.PointToClient(point); //屏幕坐标转换为窗体坐标              

                        // Tests a 5-pixel band, corners before edges; with ClientSize 611x417 the
                        // point (3,414) has x <= 5 and y >= 412, giving HTBOTTOMLEFT.
                        if (point.X <= 5)
                        {
                            if (point.Y <= 5)
                                m.Result = (IntPtr)HTTOPLEFT;
                            else if (point.Y >= (ClientSize.Height - 5))
                                m.Result = (IntPtr)HTBOTTOMLEFT;
                            else
                                m.Result = (IntPtr)HTLEFT;
                        }
                        else if (point.X >= (ClientSize.Width - 5))
                        {
                            if (point.Y <= 5)
                                m.Result = (IntPtr)HTTOPRIGHT;
                            else if (point.Y >= (ClientSize.Height - 5))
                                m.Result = (IntPtr)HTBOTTOMRIGHT;
                            else
                                m.Result = (IntPtr)HTRIGHT;
                        }
                        else if (point.Y <= 5)
                            m.Result = (IntPtr)HTTOP;
                        else if (point.Y >= (ClientSize.Height - 5))
                            m.Result = (IntPtr)HTBOTTOM;
                    }
                    break;
            }
        }

        /// <summary>
        /// Mouse events on the form fire only where no child control covers it, so dragging starts
        /// from the skinned border and title areas.
        /// </summary>
        private void Main_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseOffset = new Point(-e.X, -e.Y);
                isMouseDown = true;
            }
        }

        //双击最大化或者还原窗体
        private void Main_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //最大化、还原
            if (e.X >= this.formTitleMarginLeft && e.X <= this.formTitleMarginRight && e.Y <= imgTopMiddle.Height)
            {
                // Reached only when the double-click lies in the title band and above the bottom
                // of the top stretch image.
                if (this.WindowState != FormWindowState.Maximized)
                    this.WindowState = FormWindowState.Maximized;
                else this.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Ends the drag started in Main_MouseDown; Main_MouseMove moves the form only while
        /// isMouseDown is true.
        /// </summary>
        private void Main_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
            }
        }

        private void Main_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                // Control.MousePosition is in screen coordinates, which is why mouseOffset holds
                // the negated client point.
                Point mousePos = Control.MousePosition;
                mousePos.Offset(mouseOffset.X, mouseOffset.Y);
                Location = mousePos;
            }
        }

        //单击标题栏按钮隐藏、最大化或者还原窗体
        private void Main_MouseClick(object sender, MouseEventArgs e)
        {
            // The minimize area hides the form entirely; notifyIcon1_MouseClick is what shows it
            // again.
            if (e.X >= this.formMinX && e.X <= this.formMinX + DorvaRex.Properties.Resources.skin_btn_min.Width
                && e.Y <= imgFormMin.Height)
            {
                this.Hide();
            }

            // The hit width comes from the maximize resource, while the height comes from
            // whichever image OnPaint last drew.
            if (e.X >= this.formMaxX && e.X <= this.formMaxX + DorvaRex.Properties.Resources.skin_btn_max.Width
                && e.Y <= imgFormMax.Height)
            {
                if (this.WindowState != FormWindowState.Maximized)
                    this.WindowState = FormWindowState.Maximized;
                else this.WindowState = FormWindowState.Normal;
            }

            // The close area also only hides the window; the process ends only through WindowsExit
            // from the menu items or the duplicate-instance check.
            if (e.X >= this.formCloseX && e.X <= this.formCloseX + DorvaRex.Properties.Resources.skin_btn_close.Width
                && e.Y <= imgFormClose.Height)
            {
                this.Hide();
            }
        }

        //按ESC键还原最大化的窗口
        private void Main_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so this handler sees Esc even while a
            // child control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                if (this.WindowState == FormWindowState.Maximized)
                    this.WindowState = FormWindowState.Normal;
            }

        }

        /*******************************Form拉伸移动相关操作方法结束*********************************/
        //初始化当前操作面板
        private void InitMyControl()
        {
            // Lays out tree, scroll bar, player, introduction box, progress bar and menu panel
            // from the fixed margins, using TreeViewVisible and IntroduceVisible so hidden panels
            // give their width to the player.
            this.treeView1.Width = LeftControlWidth;
            this.treeView1.Height = this.Height - GlobalTop - GlobalBottom;
            this.treeView1.Top = GlobalTop;
            this.treeView1.Left = GlobalLeft;

            this.customScrollbar1.Width = 17;
            // The custom scroll bar matches the height of the tree's display area.
            this.customScrollbar1.Height = this.treeView1.DisplayRectangle.Height;
            this.customScrollbar1.Top = GlobalTop;
            this.customScrollbar1.Left = GlobalLeft + SrollLeft - 2;

            // With Width 1000 and both side panels visible the player is 1000 - 10 - 200 - 150 -
            // 10 = 630 wide; hiding the tree makes it 830.
            this.axShockwaveFlash1.Width = this.Width - GlobalLeft - (this.TreeViewVisible ? this.LeftControlWidth : 0) - (this.IntroduceVisible ? this.RightContrlWidth : 0) - GlobalRight;
            this.axShockwaveFlash1.Height = this.Height - GlobalTop - GlobalBottom;
            this.axShockwaveFlash1.Top = GlobalTop;
            this.axShockwaveFlash1.Left = GlobalLeft + (this.TreeViewVisible ? this.LeftControlWidth : 0);
            this.axShockwaveFlash1.BackgroundColor = 2;


            this.txtIntroduce.Top = GlobalTop;
            this.txtIntroduce.Width = this.RightContrlWidth;
            this.txtIntroduce.Height = this.Height - GlobalTop - GlobalBottom;
            // The introduction box starts 3 pixels to the right of the player's right edge.
            this.txtIntroduce.Left = GlobalLeft + (this.TreeViewVisible ? this.LeftControlWidth : 0) + this.axShockwaveFlash1.Width + 3;

            this.progressBar1.Width = this.Width - 3;
            // Places the progress bar directly under the tree.
            this.progressBar1.Top = GlobalTop + treeView1.Height;

            // Places the menu panel just above GlobalTop, so its bottom meets the top of the
            // content area.
            this.panel1.Top = GlobalTop - panel1.Height;
            this.panel1.Width = this.Width - 14;
            // The left margin pushes this item toward the right edge, e.g. Width 1000 with
            // menuStrip1.Left 200 gives a margin of 1000 - 200 - 320 = 480.
            this.RightToolStripMenuItem1.Margin = new System.Windows.Forms.Padding(this.Width - this.menuStrip1.Left - 320, 0, 0, 0);
        }

        //FlashType类型异步操作
        private void FunDelegateInitFlashType()
        {
            // Rebuilds the tree from scratch: first a history root if any log entries exist, then
            // one node per category row.
            treeView1.Nodes.Clear();
            Stack<string> GameLog = FlashDownLoad.GetGameLog();
            if (GameLog.Count > 0)
            {
                TreeNode ParentNode = new TreeNode();
                ParentNode.Text = "我玩过的小游戏";
                // Name "-1" is what treeView1_NodeMouseDoubleClick checks to ignore double-clicks
                // on this root.
                ParentNode.Name = "-1";
                treeView1.Nodes.Add(ParentNode);
                // Draining a Stack yields the most recently pushed entry first, so the last game
                // pushed appears at the top.
                while (GameLog.Count > 0)
                {
                    TreeNode NodeChild = new TreeNode();
                    // Each entry must split on '|' into at least two parts, text then node name;
                    // fewer parts throw IndexOutOfRangeException. These names hold no '|', so
                    // ChildrenNode treats them as file paths.
                    string[] NodeArrary = GameLog.Pop().Split('|');
                    NodeChild.Text = NodeArrary[0];
                    NodeChild.Name = NodeArrary[1];
                    ParentNode.Nodes.Add(NodeChild);
                }
            }

            // Every category gets a single child named "Loading" so it shows an expand glyph;
            // ParentNode swaps it for the real items on first use.
            DataTable dt = FlashDownLoad.Fun_Dt_GetFlashType();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    TreeNode ParentNode = new TreeNode();
                    ParentNode.Name = dr["TypeID"].ToString();
                    ParentNode.Text = dr["TypeName"].ToString();
                    treeView1.Nodes.Add(ParentNode);
                    TreeNode Node_LoadingNode = new TreeNode();
                    Node_LoadingNode.Text = "正在加载..";
                    Node_LoadingNode.Name = "Loading";
                    ParentNode.Nodes.Add(Node_LoadingNode);
                }
            }
        }

        private Win32API.SCROLLINFO TreeViewScrollInfo()
        {

            // GetScrollInfo requires cbSize to be set to the struct size before the call; the mask
            // asks for page, position, range and track position of the tree's vertical bar.
            Win32API.SCROLLINFO si = new Win32API.SCROLLINFO();
            si.cbSize = (uint)Marshal.SizeOf(si);

            si.fMask = (uint)(Win32API.SIF.SIF_PAGE | Win32API.SIF.SIF_POS | Win32API.SIF.SIF_RANGE |
                Win32API.SIF.SIF_DISABLENOSCROLL | Win32API.SIF.SIF_TRACKPOS);

            // Get the previous scroll bar information.
            Win32API.GetScrollInfo(treeView1.Handle, (int)Win32API.ScrollBarDirection.SB_VERT, ref si);
            return si;
        }

        /// <summary>
        /// Copies the tree's scroll position minus 1 into the custom bar when the tree has a range;
        /// a result below 0, such as nPos 0 giving -1, leaves the bar unchanged.
        /// </summary>
        private void SetScrollbarFromTreeView()
        {
            Win32API.SCROLLINFO oldscroll;
            oldscroll = TreeViewScrollInfo();

            if (oldscroll.nMax > 0)
            {
                int new_value = oldscroll.nPos - 1;
                if (new_value >= 0)
                {
                    this.customScrollbar1.Value = new_value;

                }
            }
        }

        /// <summary>
        /// A left click on the tray icon undoes the Hide done by the title-bar buttons and restores
        /// the normal window state.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    this.Show();
                    this.WindowState = FormWindowState.Normal;
                    break;
            }
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowsExit();
        }

        private void 官网ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.gamebox.example/?c");
        }

        /// <summary>
        /// Counts running processes with this process's name; any second match means another
        /// instance runs, and this one exits.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            Process[] arryProcesses = Process.GetProcesses();
            if (arryProcesses.Length > 0)
            {
                int RunNum = 0;
                foreach (Process p in arryProcesses)
                {
                    if (p.ProcessName == Process.GetCurrentProcess().ProcessName)
                        RunNum++;
                }
                if (RunNum > 1)
                {
                    WindowsExit();
                }
            }
        }

        /// <summary>
        /// On first use removes the "Loading" placeholder and loads the category's items;
        /// ParentTreeNode.Name must parse as an int category ID. Once loaded, a Times value below 2
        /// (the context-menu path passes 1) toggles the node, while expand and double-click paths
        /// pass 2 and change nothing.
        /// </summary>
        private void ParentNode(TreeNode ParentTreeNode, int Times)
        {
            if (ParentTreeNode.FirstNode != null && ParentTreeNode.FirstNode.Name == "Loading")
            {
                // The placeholder is removed first, so the list is loaded only when it was the
                // node's only child.
                ParentTreeNode.FirstNode.Remove();
                if (ParentTreeNode.GetNodeCount(false) <= 0)
                {
                    DataTable dt = DorvaRex.Common.FlashDownLoad.Fun_Dt_GetFlashList(Convert.ToInt32(ParentTreeNode.Name));
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            TreeNode ChildTreeNode = new TreeNode();
                            // Catalog children are named "categoryID|FlashID"; the '|' is what
                            // tells ChildrenNode and the double-click handler that this is a
                            // catalog item rather than a history path.
                            ChildTreeNode.Name = ParentTreeNode.Name + "|" + dr["FlashID"].ToString();
                            // The visible text is cut by StringLeft with 14, while the tooltip
                            // keeps the full title.
                            ChildTreeNode.Text = DorvaRex.Common.Bll.StringLeft(dr["Title"].ToString().Trim(), 14);
                            ChildTreeNode.ToolTipText = dr["Title"].ToString();
                            ParentTreeNode.Nodes.Add(ChildTreeNode);
                            FlashInfo FlashClassInfo = new FlashInfo();
                            FlashClassInfo.FlashID = Convert.ToInt32(dr["FlashID"]);
                            FlashClassInfo.FlashName = dr["Title"].ToString();
                            FlashClassInfo.NetPath = dr["LinkUrl"].ToString();
                            FlashClassInfo.Introduce.Append(dr["Introduce"].ToString());
                            FlashClassInfo.Operate.Append(dr["Operate"].ToString());
                            // Dictionary.Add throws if the FlashID is already present, so a
                            // repeated ID stops the remaining rows of this category from being
                            // added.
                            DorvaRex.Common.FlashDownLoad.DicFlashInfo.Add(Convert.ToInt32(dr["FlashID"]), FlashClassInfo);
                        }
                        // Expanding here raises treeView1_AfterExpand, which schedules one more
                        // pass; by then the placeholder is gone and Times is 2, so that pass does
                        // nothing.
                        ParentTreeNode.Expand();
                    }
                }
            }
            else if (Times < 2) ParentTreeNode.Toggle();//单机两次展开又关闭
        }

        /// <summary>
        /// Marks the chosen child green and starts playback, either straight from a history path or
        /// through the catalog entry cached in DicFlashInfo.
        /// </summary>
        private void ChildrenNode(TreeNode ChildNode)
        {
            // Resets the previous highlight by stored indices, which assume the tree has not been
            // rebuilt since.
            if (ChildNodeIndex > -1)
                treeView1.Nodes[ParentNodeIndex].Nodes[ChildNodeIndex].ForeColor = Color.FromArgb(255, 255, 255);
            ParentNodeIndex = ChildNode.Parent.Index;
            ChildNodeIndex = ChildNode.Index;
            ChildNode.ForeColor = Color.FromArgb(0, 171, 35);

            // Shows the loading movie first, so something is visible while the real file loads or
            // downloads.
            Play(AppDomain.CurrentDomain.BaseDirectory + "Loading.EvbeVex");
            // Any exception in this block is swallowed, so a failed lookup or download start
            // leaves the loading movie showing.
            try
            {
                string FlashPath = string.Empty;
                // Names without '|' are history entries whose Name is the file path itself.
                if (ChildNode.Name.IndexOf("|") < 0)
                {
                    IsNeedDown = false;
                    timer1OfProgressBar1.Enabled = false;
                    FlashPath = ChildNode.Name;
                    progressBar1.Value = 0;
                    progressBar1.Minimum = 0;
                    progressBar1.Maximum = 100;
                    Play(FlashPath);
                    timer1OfProgressBar1.Enabled = true;
                }
                else
                {
                    string[] nameArray = ChildNode.Name.Split('|');
                    int FlashID = Convert.ToInt32(nameArray[1]);
                    // The entry must have been added by ParentNode when the category was opened.
                    FlashInfo TargetChildInfo = DorvaRex.Common.FlashDownLoad.DicFlashInfo[FlashID];
                    txtIntroduce.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular);
                    this.txtIntroduce.Text = TargetChildInfo.FlashName + Environment.NewLine + Environment.NewLine + "游戏介绍：" + Environment.NewLine + Environment.NewLine + TargetChildInfo.Introduce + Environment.NewLine + Environment.NewLine
                        + "操作说明：" + Environment.NewLine + Environment.NewLine + TargetChildInfo.Operate;
                    string NetPath = TargetChildInfo.NetPath;
                    // Catalog files are cached as Data\<FlashID>.EvbeVex under the application
                    // directory.
                    FlashPath = AppDomain.CurrentDomain.BaseDirectory + "Data\\" + FlashID + ".EvbeVex";
                    IsNeedDown = DorvaRex.Common.FlashDownLoad.IsNeedDown(TargetChildInfo);
                    if (IsNeedDown)
                    {
                        timer1OfProgressBar1.Enabled = false;
                        // Ten download threads write into the same Data folder with the FlashID as
                        // name and .EvbeVex as extension, matching FlashPath.
                        MyMultiDownLoad = new MultiDownLoad(10, NetPath, AppDomain.CurrentDomain.BaseDirectory + "Data\\"
                            , FlashID.ToString(), ".EvbeVex");
                        MyMultiDownLoad.Start();
                        progressBar1.Value = 0;
                        progressBar1.Minimum = 0;
                        // The bar's Maximum is the file size in bytes, so the tick can assign
                        // DownloadSize straight to Value.
                        progressBar1.Maximum = Convert.ToInt32(MyMultiDownLoad.FileSize);
                        timer1OfProgressBar1.Enabled = true;
                    }
                    else
                    {
                        timer1OfProgressBar1.Enabled = false;
                        progressBar1.Value = 0;
                        progressBar1.Minimum = 0;
                        progressBar1.Maximum = 100;
                        timer1OfProgressBar1.Enabled = true;
                        Play(FlashPath);
                    }
                    // Both branches log the game under its tree text and cached path and report
                    // the play for this FlashID.
                    FlashDownLoad.SetGameLog(ChildNode.Text, FlashPath);
                    UserDataStat.UserPlayFlashClick(FlashID);
                }

            }
            catch { }
        }

        /// <summary>
        /// Writes the custom bar's value into the tree's native scroll info, then posts WM_VSCROLL
        /// so the tree scrolls its content to that position.
        /// </summary>
        private void customScrollbar1_Scroll(object sender, EventArgs e)
        {
            Win32API.SCROLLINFO si = TreeViewScrollInfo();
            si.nPos = customScrollbar1.Value;
            Win32API.SetScrollInfo(treeView1.Handle, (int)Win32API.ScrollBarDirection.SB_VERT, ref si, true);
            Win32API.PostMessage(treeView1.Handle, (int)WindowsMessages.WM_VSCROLL, Win32API.MakeLong(5, (short)si.nPos), 0);
        }

        private void treeView1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Right-click selects the node under the cursor first, so the context menu items
                // act on it.
                treeView1.SelectedNode = treeView1.GetNodeAt(e.X, e.Y);
                if (treeView1.SelectedNode == null) return;
                if (treeView1.SelectedNode.Level == 0)
                {
                    // Items[0] is expand/collapse and Items[1] is open, in the order added to
                    // TreeViewNodeMenu; roots allow only the first, children only the second.
                    this.TreeViewNodeMenu.Items[0].Enabled = true;
                    this.TreeViewNodeMenu.Items[1].Enabled = false;
                }
                else if (treeView1.SelectedNode.Level == 1)
                {
                    this.TreeViewNodeMenu.Items[0].Enabled = false;
                    this.TreeViewNodeMenu.Items[1].Enabled = true;
                }
            }
        }

        private void 展开折叠ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode == null) return;
            CurrSelectNode = treeView1.SelectedNode;
            // Times 1 makes the deferred ParentNode call toggle an already loaded category.
            TreeViewClickTimes = 1;
            AyscTimerAsycGetDataType = 2;
            this.timer_AsycGetData.Enabled = true;
        }

        private void 打开FlashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only child nodes carry something playable.
            if (treeView1.SelectedNode == null || treeView1.SelectedNode.Level == 0) return;
            ChildrenNode(treeView1.SelectedNode);
        }

        private void 打开本地FlashToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = "d:\\";
            dlg.Filter = "EvbeVex文件(*.EvbeVex)|*.EvbeVex|Flash文件(*.swf)|*.swf";
            // FilterIndex is 1-based, so 2 preselects the .swf filter.
            dlg.FilterIndex = 2;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string FlashPath = dlg.FileName;

                timer1OfProgressBar1.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Minimum = 0;
                progressBar1.Maximum = 100;
                Play(FlashPath);
                timer1OfProgressBar1.Enabled = true;
                // The logged title is the file name without folder or extension, e.g.
                // d:\games\tank.swf gives tank.
                int iLastIndex1 = FlashPath.LastIndexOf("\\");
                int iLastIndex2 = FlashPath.LastIndexOf(".");
                FlashDownLoad.SetGameLog(FlashPath.Substring(iLastIndex1 + 1, iLastIndex2 - (iLastIndex1 + 1)), FlashPath);
            }
        }

        private void 打开网络FlashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each click opens a new dialog and a new worker thread that polls it.
            NetFlashDialog = new DorvaRex.OpenNetFlash();
            NetFlashDialog.Show();
            Thread MyThread = new Thread(PlayNetFlash);
            MyThread.Start(NetFlashDialog);
        }

        // Each thread waits on its own dialog and ends when that dialog closes without an address.
        private void PlayNetFlash(object State)
        {
            DorvaRex.OpenNetFlash Dialog = (DorvaRex.OpenNetFlash)State;
            while (true)
            {
                // Polls every 500 ms.
                Thread.Sleep(500);
                // The closed flag is captured before the path is read, so a path entered just
                // before closing is still handled on this pass.
                bool IsClosed = Dialog.IsDisposed;
                if (Dialog.FilePath.Length > 0)
                {
                    // On the worker thread this is true, so the download start is run on the UI
                    // thread; Invoke blocks until it finishes.
                    if (this.InvokeRequired)
                    {
                        DelegateDownLoad Dd = new DelegateDownLoad(DownLoadNetFlash);
                        Invoke(Dd, new object[] { Dialog.ThreadNum, Dialog.FilePath, Dialog.LoacalDir, Dialog.FileName, Dialog.ExtName });
                    }
                    else DownLoadNetFlash(Dialog.ThreadNum, Dialog.FilePath, Dialog.LoacalDir, Dialog.FileName, Dialog.ExtName);
                    // Clearing Dialog ends the loop after one download.
                    Dialog = null;
                }
                if (Dialog == null || IsClosed) break;
            }
        }

        private void 退出ToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            WindowsExit();
        }

        /// <summary>
        /// Shifts the player by LeftControlWidth instead of a full relayout, and keeps
        /// TreeViewVisible in step so later InitMyControl calls agree.
        /// </summary>
        private void LeftLeftToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.treeView1.Visible)
            {
                this.treeView1.Visible = false;
                this.customScrollbar1.Visible = false;
                this.TreeViewVisible = false;
                this.LeftToolStripMenuItem1.Text = " >> ";

                this.axShockwaveFlash1.Left -= LeftControlWidth;
                this.axShockwaveFlash1.Width += LeftControlWidth;
            }
            else
            {
                this.treeView1.Visible = true;
                this.TreeViewVisible = true;
                this.customScrollbar1.Visible = true;
                this.LeftToolStripMenuItem1.Text = " << ";

                this.axShockwaveFlash1.Left += LeftControlWidth;
                this.axShockwaveFlash1.Width -= LeftControlWidth;
            }
        }

        /// <summary>
        /// Widens or narrows the player by the introduction box width and keeps the box at the
        /// player's right edge; IntroduceVisible is kept in step for InitMyControl.
        /// </summary>
        private void RightToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.txtIntroduce.Visible)
            {
                this.txtIntroduce.Visible = false;
                this.IntroduceVisible = false;
                this.RightToolStripMenuItem1.Text = " << ";

                this.axShockwaveFlash1.Width += txtIntroduce.Width;
                this.txtIntroduce.Left = GlobalLeft + (this.TreeViewVisible ? this.LeftControlWidth : 0) + this.axShockwaveFlash1.Width;
            }
            else
            {
                this.txtIntroduce.Visible = true;
                this.IntroduceVisible = true;
                this.RightToolStripMenuItem1.Text = " >> ";

                this.axShockwaveFlash1.Width -= txtIntroduce.Width;
                this.txtIntroduce.Left = GlobalLeft + (this.TreeViewVisible ? this.LeftControlWidth : 0) + this.axShockwaveFlash1.Width;
            }
        }

        private void 意见或者建议FlashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.gamebox.example/tools/", "_blank");
        }

        private void 关于青青豆游戏盒子ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strMsg = "您，还在为你办公室无聊的时候，想偷闲找不到机会吗？";
            strMsg += Environment.NewLine + Environment.NewLine + "您，还在为在互联网海里，翻找可以放松心情的方式吗？";
            strMsg += Environment.NewLine + Environment.NewLine + "热门游戏无需等待即时玩！";
            strMsg += Environment.NewLine + Environment.NewLine + "青青豆游戏盒，电脑上的快乐休闲站";
            strMsg += Environment.NewLine + Environment.NewLine + "版本：1.0.0.0";
            strMsg += Environment.NewLine + Environment.NewLine + "官网：www.gamebox.example";
            // Choosing OK opens the home page.
            DialogResult dlgr = MessageBox.Show(strMsg, "青青豆游戏盒子", MessageBoxButtons.OKCancel);
            if (dlgr == DialogResult.OK) Process.Start("http://www.gamebox.example/?c", "_blank");
        }

        /// <summary>
        /// Every playback in this form goes through here: the path is assigned to Movie, then
        /// StopPlay is called.
        /// </summary>
        private void Play(string Path)
        {
            this.axShockwaveFlash1.Movie = Path;
            this.axShockwaveFlash1.StopPlay();
        }

        private void timer1OfProgressBar1_Tick(object sender, EventArgs e)
        {
            if (IsNeedDown)
            {
                // Any recorded download error stops progress tracking and hands
                // MyMultiDownLoad.FileUrl to Play instead of the local file.
                if (MyMultiDownLoad.ListErrorMessages.Count > 0)
                {
                    IsNeedDown = false;
                    progressBar1.Value = 0;
                    progressBar1.Minimum = 0;
                    progressBar1.Maximum = 100;
                    Play(MyMultiDownLoad.FileUrl);
                }
                else
                {
                    // Value is the byte count so far, against a Maximum set from FileSize when the
                    // download started.
                    progressBar1.Value = MyMultiDownLoad.DownloadSize;
                    if (MyMultiDownLoad.IsComplete)
                    {
                        IsNeedDown = false;
                        // Plays the finished file from Data using the name and extension the
                        // download was created with.
                        Play(AppDomain.CurrentDomain.BaseDirectory + "Data\\" + MyMultiDownLoad.FileName + MyMultiDownLoad.ExtName);
                    }
                }
            }
            else progressBar1.Value = axShockwaveFlash1.PercentLoaded();
            // The timer switches itself off once the bar is full; in percent mode Maximum is 100.
            if (progressBar1.Value >= progressBar1.Maximum) timer1OfProgressBar1.Enabled = false;
        }

        private void axShockwaveFlash1_SizeChanged(object sender, EventArgs e)
        {
            // Entering full screen by double-click from a non-maximized window also maximizes the
            // form and remembers that it did.
            if (this.axShockwaveFlash1.IsDoubleClick && this.axShockwaveFlash1.IsFullScreen && this.WindowState != FormWindowState.Maximized)
            {
                this.axShockwaveFlash1IsNormalToMaxsize = true;
                this.WindowState = FormWindowState.Maximized;
            }
            else if (this.axShockwaveFlash1IsNormalToMaxsize && !this.axShockwaveFlash1.IsFullScreen)
            {
                this.axShockwaveFlash1IsNormalToMaxsize = false;
                this.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Touches controls, so it must run on the UI thread; PlayNetFlash gets here through
        /// Invoke.
        /// </summary>
        public void DownLoadNetFlash(int ThreadNum, string DownLoadUrl, string LocalDir, string FileName, string ExtName)
        {
            // Set before the timer is re-enabled, so the first tick reads download progress rather
            // than PercentLoaded.
            IsNeedDown = true;
            timer1OfProgressBar1.Enabled = false;
            MyMultiDownLoad = new MultiDownLoad(ThreadNum, DownLoadUrl, LocalDir,
                FileName, ExtName);
            MyMultiDownLoad.Start();
            progressBar1.Value = 0;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = Convert.ToInt32(MyMultiDownLoad.FileSize);
            timer1OfProgressBar1.Enabled = true;
            // The logged path is LocalDir, FileName and ExtName joined directly, so LocalDir needs
            // a trailing separator to form a valid path.
            FlashDownLoad.SetGameLog(FileName, LocalDir + FileName + ExtName);
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode currNode = e.Node;
            if (currNode == null) return;
            int NodeID = 0;
            // Names that are not integers become 0: "3|57" or a file path fails TryParse and goes
            // to ChildrenNode, "-1" is the history root and is ignored, and a positive ID is a
            // category whose loading is deferred to the timer.
            if (!int.TryParse(currNode.Name, out NodeID)) NodeID = 0;
            if (NodeID == -1)
            {
            }
            else if (NodeID > 0)
            {
                CurrSelectNode = currNode;
                TreeViewClickTimes = 2;
                AyscTimerAsycGetDataType = 2;
                this.timer_AsycGetData.Enabled = true;
            }
            else ChildrenNode(currNode);
        }

        /// <summary>
        /// Steps run in order until one throws; the exception is ignored and the remaining steps
        /// are skipped.
        /// </summary>
        private void WindowsExit()
        {
            try
            {
                this.Close();
                this.Dispose();
                Application.Exit();
                Process.GetCurrentProcess().Kill();
            }
            catch { }
        }

        /// <summary>
        /// Runs for every expand, including the one ParentNode triggers itself; Times 2 keeps the
        /// resulting pass from toggling the node.
        /// </summary>
        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            CurrSelectNode = e.Node;
            TreeViewClickTimes = 2;
            AyscTimerAsycGetDataType = 2;
            timer_AsycGetData.Enabled = true;
        }

        /// <summary>
        /// Works as a one-shot: the selected job runs on the UI thread, then the timer disables
        /// itself. AyscTimerAsycGetDataType is not reset, so it stays 2 after the first tree
        /// action.
        /// </summary>
        private void timer_AsycGetData_Tick(object sender, EventArgs e)
        {
            if (AyscTimerAsycGetDataType == 1)
            {
                FunDelegateInitFlashType();
                DorvaRex.Common.UserDataStat.SoftStartStat();
            }
            else if (AyscTimerAsycGetDataType == 2)
            {
                ParentNode(CurrSelectNode, TreeViewClickTimes);
            }
            timer_AsycGetData.Enabled = false;
        }

        /**********************************窗体设计器生成的代码******************************************/
        private System.Windows.Forms.TextBox txtIntroduce;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip NotifyIcoContextMenu;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 官网ToolStripMenuItem;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TreeView treeView1;
        private CustomControls.CustomScrollbar customScrollbar1;
        private System.Windows.Forms.ContextMenuStrip TreeViewNodeMenu;
        private System.Windows.Forms.ToolStripMenuItem 展开折叠ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开FlashToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem LeftToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem RightToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 打开本地FlashToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem 打开网络FlashToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 意见或者建议FlashToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 关于青青豆游戏盒子ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem3;
        /// <summary>
        /// Interval is not set, so it ticks at the Windows Forms default of 100 ms.
        /// </summary>
        private System.Windows.Forms.Timer timer1OfProgressBar1;
        /// <summary>
        /// Interval is set to 1000 ms, so deferred tree work runs about a second after it is
        /// scheduled.
        /// </summary>
        private System.Windows.Forms.Timer timer_AsycGetData;

        /// <summary>
        /// components owns the tray icon, context menus and both timers, so disposing it releases
        /// them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires the controls and event handlers; the sizes and positions set here are
        /// overridden by InitMyControl. The form starts maximized and borderless, Fuchsia pixels of
        /// the skin are see-through through TransparencyKey, and the player starts on
        /// Loading.EvbeVex.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.txtIntroduce = new System.Windows.Forms.TextBox();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.NotifyIcoContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.官网ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.TreeViewNodeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.展开折叠ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开FlashToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1OfProgressBar1 = new System.Windows.Forms.Timer(this.components);
            this.LeftToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.文件ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.打开本地FlashToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.打开网络FlashToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.意见或者建议FlashToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于青青豆游戏盒子ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RightToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.customScrollbar1 = new CustomControls.CustomScrollbar();
            this.timer_AsycGetData = new System.Windows.Forms.Timer(this.components);
            this.NotifyIcoContextMenu.SuspendLayout();
            this.TreeViewNodeMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtIntroduce
            // 
            this.txtIntroduce.BackColor = System.Drawing.Color.Black;
            this.txtIntroduce.Enabled = false;
            this.txtIntroduce.ForeColor = System.Drawing.Color.White;
            this.txtIntroduce.Location = new System.Drawing.Point(499, 26);
            this.txtIntroduce.Multiline = true;
            this.txtIntroduce.Name = "txtIntroduce";
            this.txtIntroduce.Size = new System.Drawing.Size(100, 21);
            this.txtIntroduce.TabIndex = 7;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.NotifyIcoContextMenu;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "青青豆游戏盒子";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // NotifyIcoContextMenu
            // 
            this.NotifyIcoContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.官网ToolStripMenuItem,
            this.退出ToolStripMenuItem});
            this.NotifyIcoContextMenu.Name = "NotifyIcoContextMenu";
            this.NotifyIcoContextMenu.Size = new System.Drawing.Size(119, 48);
            // 
            // 官网ToolStripMenuItem
            // 
            this.官网ToolStripMenuItem.Name = "官网ToolStripMenuItem";
            this.官网ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.官网ToolStripMenuItem.Text = "访问官网";
            this.官网ToolStripMenuItem.Click += new System.EventHandler(this.官网ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.退出ToolStripMenuItem.Text = "退出..";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(78)))), ((int)(((byte)(104)))));
            this.progressBar1.ForeColor = System.Drawing.Color.White;
            this.progressBar1.Location = new System.Drawing.Point(2, 0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(300, 18);
            this.progressBar1.TabIndex = 8;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.Black;
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.ContextMenuStrip = this.TreeViewNodeMenu;
            this.treeView1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeView1.ForeColor = System.Drawing.Color.White;
            this.treeView1.ItemHeight = 25;
            this.treeView1.LineColor = System.Drawing.Color.White;
            this.treeView1.Location = new System.Drawing.Point(12, 130);
            this.treeView1.Name = "treeView1";
            this.treeView1.ShowLines = false;
            this.treeView1.Size = new System.Drawing.Size(78, 112);
            this.treeView1.TabIndex = 10;
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.treeView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseClick);
            this.treeView1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterExpand);
            // 
            // TreeViewNodeMenu
            // 
            this.TreeViewNodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.展开折叠ToolStripMenuItem,
            this.打开FlashToolStripMenuItem});
            this.TreeViewNodeMenu.Name = "TreeViewNodeMenu";
            this.TreeViewNodeMenu.Size = new System.Drawing.Size(125, 48);
            // 
            // 展开折叠ToolStripMenuItem
            // 
            this.展开折叠ToolStripMenuItem.Name = "展开折叠ToolStripMenuItem";
            this.展开折叠ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.展开折叠ToolStripMenuItem.Text = "展开/折叠";
            this.展开折叠ToolStripMenuItem.Click += new System.EventHandler(this.展开折叠ToolStripMenuItem_Click);
            // 
            // 打开FlashToolStripMenuItem
            // 
            this.打开FlashToolStripMenuItem.Name = "打开FlashToolStripMenuItem";
            this.打开FlashToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.打开FlashToolStripMenuItem.Text = "打开Flash";
            this.打开FlashToolStripMenuItem.Click += new System.EventHandler(this.打开FlashToolStripMenuItem_Click);
            // 
            // timer1OfProgressBar1
            // 
            this.timer1OfProgressBar1.Tick += new System.EventHandler(this.timer1OfProgressBar1_Tick);
            // 
            // LeftToolStripMenuItem1
            // 
            this.LeftToolStripMenuItem1.Name = "LeftToolStripMenuItem1";
            this.LeftToolStripMenuItem1.Size = new System.Drawing.Size(41, 20);
            this.LeftToolStripMenuItem1.Text = " << ";
            this.LeftToolStripMenuItem1.Click += new System.EventHandler(this.LeftLeftToolStripMenuItem1_Click);
            // 
            // 文件ToolStripMenuItem1
            // 
            this.文件ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开本地FlashToolStripMenuItem2,
            this.打开网络FlashToolStripMenuItem,
            this.退出ToolStripMenuItem3});
            this.文件ToolStripMenuItem1.Name = "文件ToolStripMenuItem1";
            this.文件ToolStripMenuItem1.Size = new System.Drawing.Size(41, 20);
            this.文件ToolStripMenuItem1.Text = "文件";
            // 
            // 打开本地FlashToolStripMenuItem2
            // 
            this.打开本地FlashToolStripMenuItem2.Name = "打开本地FlashToolStripMenuItem2";
            this.打开本地FlashToolStripMenuItem2.Size = new System.Drawing.Size(148, 22);
            this.打开本地FlashToolStripMenuItem2.Text = "打开本地Flash";
            this.打开本地FlashToolStripMenuItem2.Click += new System.EventHandler(this.打开本地FlashToolStripMenuItem2_Click);
            // 
            // 打开网络FlashToolStripMenuItem
            // 
            this.打开网络FlashToolStripMenuItem.Name = "打开网络FlashToolStripMenuItem";
            this.打开网络FlashToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.打开网络FlashToolStripMenuItem.Text = "打开网络Flash";
            this.打开网络FlashToolStripMenuItem.Click += new System.EventHandler(this.打开网络FlashToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem3
            // 
            this.退出ToolStripMenuItem3.Name = "退出ToolStripMenuItem3";
            this.退出ToolStripMenuItem3.Size = new System.Drawing.Size(148, 22);
            this.退出ToolStripMenuItem3.Text = "退出..";
            this.退出ToolStripMenuItem3.Click += new System.EventHandler(this.退出ToolStripMenuItem3_Click);
            // 
            // 帮助ToolStripMenuItem1
            // 
            this.帮助ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.意见或者建议FlashToolStripMenuItem,
            this.关于青青豆游戏盒子ToolStripMenuItem});
            this.帮助ToolStripMenuItem1.Name = "帮助ToolStripMenuItem1";
            this.帮助ToolStripMenuItem1.Size = new System.Drawing.Size(41, 20);
            this.帮助ToolStripMenuItem1.Text = "帮助";
            // 
            // 意见或者建议FlashToolStripMenuItem
            // 
            this.意见或者建议FlashToolStripMenuItem.Name = "意见或者建议FlashToolStripMenuItem";
            this.意见或者建议FlashToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.意见或者建议FlashToolStripMenuItem.Text = "意见与建议";
            this.意见或者建议FlashToolStripMenuItem.Click += new System.EventHandler(this.意见或者建议FlashToolStripMenuItem_Click);
            // 
            // 关于青青豆游戏盒子ToolStripMenuItem
            // 
            this.关于青青豆游戏盒子ToolStripMenuItem.Name = "关于青青豆游戏盒子ToolStripMenuItem";
            this.关于青青豆游戏盒子ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.关于青青豆游戏盒子ToolStripMenuItem.Text = "关于青青豆游戏盒子";
            this.关于青青豆游戏盒子ToolStripMenuItem.Click += new System.EventHandler(this.关于青青豆游戏盒子ToolStripMenuItem_Click);
            // 
            // RightToolStripMenuItem1
            // 
            this.RightToolStripMenuItem1.Name = "RightToolStripMenuItem1";
            this.RightToolStripMenuItem1.Size = new System.Drawing.Size(41, 20);
            this.RightToolStripMenuItem1.Text = " << ";
            this.RightToolStripMenuItem1.Click += new System.EventHandler(this.RightToolStripMenuItem1_Click);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::DorvaRex.Properties.Resources.topstretch_2;
            this.panel1.Controls.Add(this.menuStrip1);
            this.panel1.Location = new System.Drawing.Point(7, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(303, 33);
            this.panel1.TabIndex = 12;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImage = global::DorvaRex.Properties.Resources.topstretch_2;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Font = new System.Drawing.Font("宋体", 9F);
            this.menuStrip1.ForeColor = System.Drawing.Color.White;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LeftToolStripMenuItem1,
            this.文件ToolStripMenuItem1,
            this.帮助ToolStripMenuItem1,
            this.RightToolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(200, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(172, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // customScrollbar1
            // 
            this.customScrollbar1.ChannelColor = System.Drawing.Color.Black;
            this.customScrollbar1.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.DownArrowImage")));
            this.customScrollbar1.LargeChange = 10;
            this.customScrollbar1.Location = new System.Drawing.Point(110, 108);
            this.customScrollbar1.Maximum = 100;
            this.customScrollbar1.Minimum = 0;
            this.customScrollbar1.MinimumSize = new System.Drawing.Size(15, 92);
            this.customScrollbar1.Name = "customScrollbar1";
            this.customScrollbar1.Size = new System.Drawing.Size(15, 150);
            this.customScrollbar1.SmallChange = 1;
            this.customScrollbar1.TabIndex = 11;
            this.customScrollbar1.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbBottomImage")));
            this.customScrollbar1.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbBottomSpanImage")));
            this.customScrollbar1.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbMiddleImage")));
            this.customScrollbar1.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbTopImage")));
            this.customScrollbar1.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbTopSpanImage")));
            this.customScrollbar1.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.UpArrowImage")));
            this.customScrollbar1.Value = 0;
            this.customScrollbar1.Scroll += new System.EventHandler(this.customScrollbar1_Scroll);
            // 
            // timer_AsycGetData
            // 
            this.timer_AsycGetData.Interval = 1000;
            this.timer_AsycGetData.Tick += new System.EventHandler(this.timer_AsycGetData_Tick);
            // 
            // axShockwaveFlash1
            // 
            ((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).BeginInit();
            this.Controls.Add(this.axShockwaveFlash1);
            ((System.ComponentModel.ISupportInitialize)(this.axShockwaveFlash1)).EndInit();
            this.axShockwaveFlash1.Movie = AppDomain.CurrentDomain.BaseDirectory + "Loading.EvbeVex";
            this.axShockwaveFlash1.SizeChanged += new System.EventHandler(this.axShockwaveFlash1_SizeChanged);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(611, 417);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.txtIntroduce);
            this.Controls.Add(this.customScrollbar1);
            this.Controls.Add(this.treeView1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimizeBox = false;
            this.Name = "Main";
            this.Text = "青青豆游戏盒子";
            this.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Main_MouseDoubleClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Main_MouseClick);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Main_MouseUp);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Main_KeyUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Main_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Main_MouseDown);
            this.Load += new System.EventHandler(this.Main_Load);
            this.NotifyIcoContextMenu.ResumeLayout(false);
            this.TreeViewNodeMenu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
