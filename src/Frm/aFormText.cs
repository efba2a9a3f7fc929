/*
 * A resizable dialog whose single multiline text box fills the window, so the text area grows with
 * it; Content reads or replaces the whole text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DraneTro.Frm
{
	internal class aFormText : aDialog
	{
		private IContainer components;

		private TextBox textBox1;

		public aFormText()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Goes straight to the text box, so a read after the user edits returns the edited text.
		/// </summary>
		public string Content
		{
			get
			{
				return this.textBox1.Text;
			}
			set
			{
				this.textBox1.Text = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.textBox1 = new TextBox();
			this.SuspendLayout();
			this.textBox1.Dock = DockStyle.Fill;
			this.textBox1.Location = new Point(0, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(1272);
			this.textBox1.Size = new Size(343, 440);
			this.textBox1.TabIndex = 1;
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(343, 477);
			this.Controls.Add(this.textBox1);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.Name = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70832);
			this.Text = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70854);
			this.Controls.SetChildIndex(this.textBox1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
