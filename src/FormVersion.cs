/*
 * 检测最新版本: shows the version text Form1 builds (local and newest version, update addresses)
 * in a read-only box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DraneTro
{
    internal class FormVersion : Form
    {
        private System.ComponentModel.IContainer components = null;
        public TextBox textBox1;
        private Button button1;

        public FormVersion()
        {
            InitializeComponent();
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
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            this.textBox1.Dock = DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Name = "textBox1";
            this.button1.Dock = DockStyle.Bottom;
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Name = "button1";
            this.button1.Text = "确定";
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(520, 380);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormVersion";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "检测最新版本";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
