/*
 * Dialog that collects a Flash file's web address, validates it and, on success, fills public
 * fields describing where and how to download it. Confirm, Cancel and the Escape key all end in
 * the same close routine, so a caller tells success apart by FilePath being non-empty.
 */
namespace DorvaRex
{
    using System;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;

    public class OpenNetFlash : Form
    {
        #region ——字段定义——
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFlashPath;
        private System.Windows.Forms.Button BtnSure;
        private System.Windows.Forms.Button BtnEsc;
        // 提交属性
        public string FilePath = string.Empty;          // 文件网址
        public string LoacalDir = string.Empty;         // 本地目录
        public string FileName = string.Empty;          // 文件名称
        public string ExtName = string.Empty;           // 文件后缀
        public Int32 ThreadNum;                         // 线程数量
        #endregion

        #region ——释放资源——
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region  ——窗口布局——
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtFlashPath = new System.Windows.Forms.TextBox();
            this.BtnSure = new System.Windows.Forms.Button();
            this.BtnEsc = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "网络文件地址:";
            // 
            // txtFlashPath
            // 
            this.txtFlashPath.Location = new System.Drawing.Point(102, 24);
            this.txtFlashPath.Name = "txtFlashPath";
            this.txtFlashPath.Size = new System.Drawing.Size(295, 21);
            this.txtFlashPath.TabIndex = 1;
            // 
            // BtnSure
            // 
            this.BtnSure.Location = new System.Drawing.Point(93, 67);
            this.BtnSure.Name = "BtnSure";
            this.BtnSure.Size = new System.Drawing.Size(75, 23);
            this.BtnSure.TabIndex = 2;
            this.BtnSure.Text = "确  定";
            this.BtnSure.UseVisualStyleBackColor = true;
            this.BtnSure.Click += new System.EventHandler(this.BtnSure_Click);
            // 
            // BtnEsc
            // 
            this.BtnEsc.Location = new System.Drawing.Point(250, 67);
            this.BtnEsc.Name = "BtnEsc";
            this.BtnEsc.Size = new System.Drawing.Size(75, 23);
            this.BtnEsc.TabIndex = 3;
            this.BtnEsc.Text = "取  消";
            this.BtnEsc.UseVisualStyleBackColor = true;
            this.BtnEsc.Click += new System.EventHandler(this.BtnEsc_Click);
            // 
            // OpenNetFlash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 113);
            this.Controls.Add(this.BtnEsc);
            this.Controls.Add(this.BtnSure);
            this.Controls.Add(this.txtFlashPath);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "OpenNetFlash";
            this.Opacity = 0.9;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打开网络Flash";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OpenNetFlash_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region ——构造函数——
        public OpenNetFlash()
        {
            InitializeComponent();
        }
        #endregion

        #region ——窗口操作——

        // 键盘事件
        private void OpenNetFlash_KeyDown(object sender, KeyEventArgs e)
        {
            // Reaches the form before the text box because KeyPreview is on.
            if (e.KeyCode == Keys.Escape) ThisClose();
        }
        // 确定按钮
        private void BtnSure_Click(object sender, EventArgs e)
        {
            // Trimmed and lowercased before every check, so the derived name is lowercase; the
            // stored address keeps its case.
            string FullPath = txtFlashPath.Text.Trim().ToLower();
            if (FullPath.Length <= 0)
            {
                MessageBox.Show("请输入文件地址！");
                return;
            }
            if (FullPath.LastIndexOf(".swf") < 0)
            {
                MessageBox.Show("Flash文件格式不正确！");
                return;
            }
            if (!Regex.IsMatch(FullPath, @"^http://([/\w-]+\.)+[\w-]+(/[\w-./?%&=]*)?$"))   // 判定是否为合法的URL
            {
                MessageBox.Show("Flash网络文件格式不正确！");
                return;
            }
            // 读取文件名称（不含查询串）
            string UrlPath = FullPath.Split('?')[0];
            Int32 n = UrlPath.LastIndexOf("/");
            if (n <= 0)
            {
                MessageBox.Show("Flash网络文件格式不正确！");
                return;
            }

            string sName = UrlPath.Substring(n + 1);
            sName = sName.Replace(".swf", "");
            if (sName.Trim().Length <= 0)
            {
                MessageBox.Show("Flash网络文件格式不正确！");
                return;
            }

            this.ThreadNum = 10;
            this.FilePath = txtFlashPath.Text.Trim();
            // Downloads go to a Data folder under the application's base directory and are saved
            // with a fixed extension instead of .swf.
            this.LoacalDir = AppDomain.CurrentDomain.BaseDirectory + "Data\\";
            this.FileName = sName;
            this.ExtName = ".EvbeVex";

            ThisClose();
        }
        // 取消事件
        private void BtnEsc_Click(object sender, EventArgs e)
        {
            ThisClose();
        }

        // 关闭窗口
        private void ThisClose()
        {
            // The public fields stay readable after Dispose because they are plain fields.
            this.Hide();
            Close();
            Dispose();
        }
        #endregion
    }
}
