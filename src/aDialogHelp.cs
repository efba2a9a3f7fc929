/*
 * 帮助支持: a dialog with the program's support pages (客服, 使用说明, 游戏消息, 交流群). Pages open
 * in the system's default browser: OpenURL runs the command getDefwebBrowserStr gives (xdg-open
 * on Linux) or, when there is none, hands the address to the shell (Windows).
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DraneTro
{
    internal class aDialogHelp : Form
    {
        private System.ComponentModel.IContainer components = null;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button button1;

        public aDialogHelp()
        {
            InitializeComponent();
            AddLink("在线客服", BasePub.kefuUrl);
            AddLink("风云使用说明档", "http://txb.elvibex.com/2011pc/read.aspx");
            AddLink("游戏消息", "http://txb.elvibex.com/2011guide.aspx");
            AddLink("交流YY：5357009", "http://txb.elvibex.com/joinm/qunf.aspx");
        }

        /// <summary>
        /// The command that opens a page in the default browser: xdg-open on Linux; "" on Windows,
        /// where the shell opens it.
        /// </summary>
        public static string getDefwebBrowserStr()
        {
            return Environment.OSVersion.Platform == PlatformID.Unix ? "xdg-open" : "";
        }

        public static void OpenURL(string browser, string url)
        {
            if (string.IsNullOrEmpty(browser))
            {
                Process.Start(url);
            }
            else
            {
                Process.Start(browser, url);
            }
        }

        void AddLink(string text, string url)
        {
            LinkLabel link = new LinkLabel();
            link.AutoSize = true;
            link.Margin = new Padding(12, 10, 12, 0);
            link.Text = text;
            link.Tag = url;
            link.Enabled = !string.IsNullOrEmpty(url);
            link.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);
            flowLayoutPanel1.Controls.Add(link);
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                OpenURL(getDefwebBrowserStr(), (string)((LinkLabel)sender).Tag);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.button1 = new Button();
            this.SuspendLayout();
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.button1.Dock = DockStyle.Bottom;
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Name = "button1";
            this.button1.Text = "确定";
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(260, 170);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "aDialogHelp";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "帮助支持";
            this.ResumeLayout(false);
        }
    }
}
