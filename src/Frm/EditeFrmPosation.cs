/*
 * Edits an ordered list of city IDs that listObjectBox1 holds as display strings, converting
 * between a position string, integer cids and display text through AP. LoadCitysStr fills the
 * list. Typed IDs and cities picked from listObjectBox2 are appended, skipping duplicates. RealOK
 * turns the displayed entries back into a position string in cityStr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DraneTro.Frm
{
	internal class EditeFrmPosation : aDialog
	{
		public EditeFrmPosation()
		{
			this.InitializeComponent();
		}

		public void LoadCitysStr(string citysStr)
		{
			// Stored before the empty check, so an empty or unconfirmed input stays unchanged in
			// cityStr.
			this.cityStr = citysStr;
			bool flag = citysStr == "";
			if (flag)
			{
				return;
			}
			List<int> list = AP.getPosationCids(citysStr);
			List<string> bindObjects = (from n in list
			select AP.GetCityPos(n)).ToList<string>();
			this.listObjectBox1.RemoveAll();
			this.listObjectBox1.BindObjects = rControls.ListObjectBox.CreateList(bindObjects);
		}

		public void LoadCitysCity(ArrayList citys)
		{
			this.listObjectBox2.BindObjects = rControls.ListObjectBox.CreateList(citys);
		}

		private void EditeFrmPosation_Load(object sender, EventArgs e)
		{
			this.textBox1.SelectAll();
			this.textBox1.Focus();
			this.SetUserControlState(this.userUserCitys);
		}

		protected override void RealOK()
		{
			// Each display string maps back to its cid, so the order of the list becomes the order
			// in the saved string.
			List<int> list = (from n in this.listObjectBox1.BindObjects.ToArray()
			select AP.getCid(n.ToString())).ToList<int>();
			this.cityStr = AP.getCidsPosation(list);
		}

		private void button2_Click(object sender, EventArgs e)
		{
			int cid = AP.getCid(this.textBox1.Text);
			List<int> list = (from n in this.listObjectBox1.BindObjects.ToArray()
			select AP.getCid(n.ToString())).ToList<int>();
			// A cid that is already listed is ignored. Otherwise the whole list is rebuilt, which
			// reformats every entry through AP.GetCityPos.
			bool flag = list.Contains(cid);
			if (flag)
			{
				return;
			}
			list.Add(cid);
			List<string> bindObjects = (from n in list
			select AP.GetCityPos(n)).ToList<string>();
			this.listObjectBox1.RemoveAll();
			this.listObjectBox1.BindObjects = rControls.ListObjectBox.CreateList(bindObjects);
		}

		private void button3_Click(object sender, EventArgs e)
		{
			// SelectObject is null when nothing is selected, and then the message is shown
			// instead.
			string @string = this.listObjectBox1.SelectObject as string;
			bool flag = @string != null;
			if (flag)
			{
				this.listObjectBox1.RemoveObject(@string);
				return;
			}
			MessageBox.Show("删除的主城未选择");
		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.listObjectBox1.RemoveAll();
		}

		public bool UseUserCitys
		{
			get
			{
				return this.userUserCitys;
			}
			set
			{
				bool flag = this.userUserCitys == value;
				if (flag)
				{
					return;
				}
				// Only stores the flag. The Load handler is what passes it to SetUserControlState,
				// so it must be set before the form loads to enable or disable the picker
				// controls.
				this.userUserCitys = value;
			}
		}

		private void SetUserControlState(bool isUserd)
		{
			this.label3.Enabled = isUserd;
			this.listObjectBox2.Enabled = isUserd;
			this.button4.Enabled = isUserd;
		}

		private void button4_Click(object sender, EventArgs e)
		{
			// Several cities may be selected. Each goes through InQueueCity, so cities already
			// listed are skipped.
			List<int> list = (from n in this.listObjectBox2.SelectObjects.ToArray()
			select (n as rControls.rxcityi).cid).ToList<int>();
			foreach (int num in list)
			{
				this.InQueueCity(num);
			}
		}

		private void InQueueCity(int vcid)
		{
			List<int> list = (from n in this.listObjectBox1.BindObjects.ToArray()
			select AP.getCid(n.ToString())).ToList<int>();
			bool flag = list.Contains(vcid);
			if (flag)
			{
				return;
			}
			list.Add(vcid);
			List<string> bindObjects = list.Select((int n) => AP.GetCityPos(n)).ToList<string>();
			this.listObjectBox1.RemoveAll();
			this.listObjectBox1.BindObjects = rControls.ListObjectBox.CreateList(bindObjects);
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
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(EditeFrmPosation));
			this.button1 = new Button();
			this.listObjectBox1 = new rControls.ListObjectBox(this.components);
			this.button2 = new Button();
			this.button3 = new Button();
			this.textBox1 = new TextBox();
			this.label2 = new Label();
			this.button4 = new Button();
			this.listObjectBox2 = new rControls.ListObjectBox(this.components);
			this.label3 = new Label();
			base.SuspendLayout();
			this.button1.BackColor = Color.Maroon;
			this.button1.Location = new Point(112, 151);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 28);
			this.button1.TabIndex = 1;
			this.button1.Text = "清空";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += this.button1_Click;
			this.listObjectBox1.BindObjects = (ArrayList)componentResourceManager.GetObject("listObjectBox1.BindObjects");
			this.listObjectBox1.FormattingEnabled = true;
			this.listObjectBox1.IsMutixColor = true;
			this.listObjectBox1.ItemHeight = 12;
			this.listObjectBox1.Location = new Point(189, 16);
			this.listObjectBox1.Name = "listObjectBox1";
			this.listObjectBox1.Size = new Size(128, 256);
			this.listObjectBox1.TabIndex = 2;
			this.button2.Location = new Point(112, 16);
			this.button2.Name = "button2";
			this.button2.Size = new Size(75, 28);
			this.button2.TabIndex = 3;
			this.button2.Text = "添加";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += this.button2_Click;
			this.button3.Location = new Point(112, 116);
			this.button3.Name = "button3";
			this.button3.Size = new Size(75, 28);
			this.button3.TabIndex = 4;
			this.button3.Text = "删除";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += this.button3_Click;
			this.textBox1.Location = new Point(48, 19);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(63, 21);
			this.textBox1.TabIndex = 5;
			this.textBox1.Text = "139";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(5, 24);
			this.label2.Name = "label2";
			this.label2.Size = new Size(41, 12);
			this.label2.TabIndex = 6;
			this.label2.Text = "都城ID:";
			this.button4.Location = new Point(112, 68);
			this.button4.Name = "button4";
			this.button4.Size = new Size(75, 28);
			this.button4.TabIndex = 7;
			this.button4.Text = "添加";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += this.button4_Click;
			this.listObjectBox2.BindObjects = (ArrayList)componentResourceManager.GetObject("listObjectBox2.BindObjects");
			this.listObjectBox2.FormattingEnabled = true;
			this.listObjectBox2.IsMutixColor = true;
			this.listObjectBox2.ItemHeight = 12;
			this.listObjectBox2.Location = new Point(10, 68);
			this.listObjectBox2.Name = "listObjectBox2";
			this.listObjectBox2.SelectionMode = SelectionMode.MultiExtended;
			this.listObjectBox2.Size = new Size(101, 112);
			this.listObjectBox2.TabIndex = 9;
			this.label3.AutoSize = true;
			this.label3.Location = new Point(13, 52);
			this.label3.Name = "label3";
			this.label3.Size = new Size(77, 12);
			this.label3.TabIndex = 10;
			this.label3.Text = "万国内城市";
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(325, 321);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.listObjectBox2);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.listObjectBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button1);
			this.Name = "EditeUserMp";
			this.Text = "编辑万国都城";
			this.Load += this.EditeFrmPosation_Load;
			this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this.button3, 0);
			this.Controls.SetChildIndex(this.textBox1, 0);
			this.Controls.SetChildIndex(this.button2, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.listObjectBox1, 0);
			this.Controls.SetChildIndex(this.button4, 0);
			this.Controls.SetChildIndex(this.listObjectBox2, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Holds the result the caller reads: the input string until RealOK replaces it.
		/// </summary>
		public string cityStr;

		private bool userUserCitys;

		private IContainer components;

		private Button button1;

		private rControls.ListObjectBox listObjectBox1;

		private Button button2;

		private Button button3;

		private TextBox textBox1;

		private Label label2;

		private Button button4;

		private rControls.ListObjectBox listObjectBox2;

		private Label label3;
	}
}
