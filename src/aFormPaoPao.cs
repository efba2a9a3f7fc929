/*
 * 气泡提示窗口: a small borderless window at the bottom right of the screen that shows the last
 * message given to PublicClass.PopMessag and hides itself after a while. Clicking it hides it and
 * raises its Click, which brings the main window back (Form1.PaoPaoFrm_Click). The window made
 * last is the one PopMessage shows; its handle is made at once so that any thread can reach it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DraneTro
{
    internal class aFormPaoPao : Form
    {
        static aFormPaoPao current;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Timer timer1;

        public aFormPaoPao()
        {
            InitializeComponent();
            IntPtr h = this.Handle;
            current = this;
        }

        /// <summary>
        /// Shows text in the current bubble window; does nothing when there is none.
        /// </summary>
        public static void PopMessage(string text)
        {
            aFormPaoPao f = current;
            if (f == null || f.IsDisposed) return;
            f.BeginInvoke(new Action<string>(f.ShowMessage), text);
        }

        /// <summary>
        /// The text now shown.
        /// </summary>
        public string Message
        {
            get { return label1.Text; }
        }

        void ShowMessage(string text)
        {
            label1.Text = text;
            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(wa.Right - this.Width, wa.Bottom - this.Height);
            this.Show();
            timer1.Stop();
            timer1.Start();
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            this.Hide();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        protected override void OnClick(EventArgs e)
        {
            timer1.Stop();
            this.Hide();
            base.OnClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (current == this) current = null;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new Label();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            this.label1.Dock = DockStyle.Fill;
            this.label1.Padding = new Padding(8);
            this.label1.Name = "label1";
            this.label1.Click += new EventHandler(this.label1_Click);
            this.timer1.Interval = 10000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightYellow;
            this.ClientSize = new Size(260, 110);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "aFormPaoPao";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "热血风云";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
