/*
 * Lets the user tick categories in two checkbox groups and keeps a list of short notes, turning
 * ticked boxes into integer ids for callers. gb1 serves the delete methods and gb2 the open
 * methods. Both go through Get_Select or Get_All, which read each box's Tag as a comma-separated
 * list. The add and remove buttons read the list box through GetMyDefStrs, change the copy, and
 * then refill the box, so the list box is the only store of the notes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DraneTro.Frm
{
    internal class bDoKeyReport : aDOneKey
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox gb1;
        private GroupBox gb2;
        private GroupBox groupBox3;
        private Label label2;
        private TextBox textBox1;
        private Button button1;
        private CheckBox ckd18;
        private CheckBox ckd1;
        private CheckBox ckd2;
        private CheckBox ckd3;
        private CheckBox ckd4;
        private CheckBox ckd5;
        private CheckBox ckd6;
        private CheckBox ckd7;
        private CheckBox ckd8;
        private CheckBox ckd9;
        private CheckBox ckd10;
        private CheckBox ckd11;
        private CheckBox ckd12;
        private CheckBox ckd13;
        private CheckBox ckd14;
        private CheckBox ckd15;
        private CheckBox ckd16;
        private CheckBox ckd17;
        private Panel panel3;
        private Panel panel4;
        private Button button2;
        private CheckBox cko18;
        private CheckBox cko10;
        private CheckBox cko1;
        private CheckBox cko17;
        private CheckBox cko2;
        private CheckBox cko16;
        private CheckBox cko3;
        private CheckBox cko15;
        private CheckBox cko4;
        private CheckBox cko14;
        private CheckBox cko5;
        private CheckBox cko13;
        private CheckBox cko9;
        private CheckBox cko12;
        private CheckBox cko8;
        private CheckBox cko11;
        private CheckBox cko7;
        private CheckBox cko6;
        /// <summary>
        /// Holds the notes; only string items are read back, and the list is rebuilt on every
        /// change.
        /// </summary>
        private ListBox lb1;
        private Label label3;

        public bDoKeyReport()
        {
            InitializeComponent();
        }

        public bDoKeyReport(string savePath)
            : base(savePath)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a new list of the non-empty string items in display order, so callers can change
        /// it without touching lb1.
        /// </summary>
        public List<string> GetMyDefStrs()
        {
            List<string> ss = new List<string>();
            foreach (var item in lb1.Items)
            {
                if (item is string)
                {
                    string ck = item as string;
                    if (ck != "")
                        ss.Add(ck);
                }
            }
            return ss;
        }
        /// <summary>
        /// 获取指定中被勾选的功能
        /// </summary>
        /// <returns></returns>
        public List<int> Get_Select_Delete()
        {
            return Get_Select(gb1);
        }
        /// <summary>
        /// 获取指定中全部功能
        /// </summary>
        /// <returns></returns>
        public List<int> Get_All_Delete()
        {
            return Get_All(gb1);
        }
        /// <summary>
        /// 获取指定中被勾选的功能
        /// </summary>
        /// <returns></returns>
        public List<int> Get_Select_Open()
        {
            return Get_Select(gb2);
        }
        /// <summary>
        /// 获取指定中全部功能
        /// </summary>
        /// <returns></returns>
        public List<int> Get_All_Open()
        {
            return Get_All(gb2);
        }


        /// <summary>
        /// Reads only cko18. That box sits in gb2 too, so its Tag ids also appear in
        /// Get_Select_Open and Get_All_Open.
        /// </summary>
        public bool OpenOther { get { return cko18.Checked; } }

        public bool DeleteOther { get { return ckd18.Checked; } }


        private void bDoKeyReport_Load(object sender, EventArgs e)
        {
            ConfigLoad();
        }

        protected override string getFormName()
        {
            return getFormName(this);
        }
        /// <summary>
        /// 添加按键备注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an exactly empty box is refused; a note made only of spaces is accepted.
                if (textBox1.Text == "")
                {
                    MessageBox.Show("添加的备注不能为空");
                    return;
                }

                List<string> ss = GetMyDefStrs();
                // Matching is exact and case-sensitive, so "abc" and "ABC" can both be added.
                if (ss.Where(n => n == textBox1.Text).Count() > 0)
                {
                    MessageBox.Show("已经存在了");
                    return;
                }

                // The new note goes at the end, then lb1 is cleared and refilled from the copy.
                ss.Add(textBox1.Text);
                lb1.Items.Clear();
                foreach (string inf in ss)
                    lb1.Items.Add(inf);

                textBox1.Clear();
                textBox1.Focus();

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // lb1.Text is the selected item's text; with nothing selected it is empty and
                // nothing changes.
                if (lb1.Text != "")
                {
                    ValueFilter kkk = new ValueFilter();
                    kkk.mystr = lb1.Text;
                    List<string> ls = GetMyDefStrs();
                    // Drops every item equal to the selected text, not just the selected row.
                    List<string> dles = ls.Where(kkk.IsOther).ToList();
                    lb1.Items.Clear();
                    foreach (string inf in dles)
                        lb1.Items.Add(inf);

                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// 获取指定中被勾选的功能
        /// </summary>
        /// <returns></returns>
        private List<int> Get_Select(GroupBox gb)
        {
            List<int> ret = new List<int>();
            foreach (var item in gb.Controls)
            {
                if (item is CheckBox)
                {
                    CheckBox cb = item as CheckBox;
                    if (cb.Checked)
                        if (cb.Tag != null)
                        {
                            // Each comma-separated piece goes through AP.INT, and only results
                            // above zero are kept. Results are appended without removing
                            // duplicates: two checked boxes that both yield 5 give [5, 5].
                            List<int> ck = AP.STR(cb.Tag).Split(',').Select(n => AP.INT(n)).Where(n => n > 0).ToList();
                            // The order follows gb.Controls, which is the Add order in
                            // InitializeComponent (ckd18, ckd10, ckd1, ckd17, …), not the numbers
                            // in the names.
                            ret = ret.Concat(ck).ToList();
                        }

                }
            }
            return ret;
        }
        /// <summary>
        /// 获取指定中全部功能
        /// </summary>
        /// <returns></returns>
        private List<int> Get_All(GroupBox gb)
        {
            List<int> ret = new List<int>();
            foreach (var item in gb.Controls)
            {
                if (item is CheckBox)
                {
                    CheckBox cb = item as CheckBox;
                    if (cb.Tag != null)
                    {
                        List<int> ck = AP.STR(cb.Tag).Split(',').Select(n => AP.INT(n)).Where(n => n > 0).ToList();
                        ret = ret.Concat(ck).ToList();
                    }
                }
            }
            return ret;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form on top of panel1, which comes from the base form. ckd1–4, ckd12, ckd17
        /// and cko5, cko10, cko14 start checked. The SetChildIndex calls leave groupBox3 at index
        /// 0, so it is docked last and fills what gb1, gb2 and panel1 leave free.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckd1 = new CheckBox();
            this.ckd2 = new CheckBox();
            this.ckd3 = new CheckBox();
            this.ckd4 = new CheckBox();
            this.ckd5 = new CheckBox();
            this.ckd6 = new CheckBox();
            this.ckd7 = new CheckBox();
            this.ckd8 = new CheckBox();
            this.ckd9 = new CheckBox();
            this.ckd10 = new CheckBox();
            this.ckd11 = new CheckBox();
            this.ckd12 = new CheckBox();
            this.ckd13 = new CheckBox();
            this.ckd14 = new CheckBox();
            this.ckd15 = new CheckBox();
            this.ckd16 = new CheckBox();
            this.ckd17 = new CheckBox();
            this.gb1 = new GroupBox();
            this.ckd18 = new CheckBox();
            this.gb2 = new GroupBox();
            this.cko18 = new CheckBox();
            this.cko10 = new CheckBox();
            this.cko1 = new CheckBox();
            this.cko17 = new CheckBox();
            this.cko2 = new CheckBox();
            this.cko16 = new CheckBox();
            this.cko3 = new CheckBox();
            this.cko15 = new CheckBox();
            this.cko4 = new CheckBox();
            this.cko14 = new CheckBox();
            this.cko5 = new CheckBox();
            this.cko13 = new CheckBox();
            this.cko9 = new CheckBox();
            this.cko12 = new CheckBox();
            this.cko8 = new CheckBox();
            this.cko11 = new CheckBox();
            this.cko7 = new CheckBox();
            this.cko6 = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.lb1 = new ListBox();
            this.panel4 = new Panel();
            this.button2 = new Button();
            this.label3 = new Label();
            this.panel3 = new Panel();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.label2 = new Label();
            this.gb1.SuspendLayout();
            this.gb2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Location = new Point(5, 396);
            this.panel1.Size = new Size(499, 37);
            // 
            // ckd1
            // 
            this.ckd1.AutoSize = true;
            this.ckd1.Checked = true;
            this.ckd1.CheckState = CheckState.Checked;
            this.ckd1.Location = new Point(15, 19);
            this.ckd1.Name = "ckd1";
            this.ckd1.Size = new Size(72, 16);
            this.ckd1.TabIndex = 1;
            this.ckd1.Tag = "";
            this.ckd1.Text = "";
            this.ckd1.UseVisualStyleBackColor = true;
            // 
            // ckd2
            // 
            this.ckd2.AutoSize = true;
            this.ckd2.Checked = true;
            this.ckd2.CheckState = CheckState.Checked;
            this.ckd2.Location = new Point(15, 39);
            this.ckd2.Name = "ckd2";
            this.ckd2.Size = new Size(72, 16);
            this.ckd2.TabIndex = 2;
            this.ckd2.Tag = "";
            this.ckd2.Text = "";
            this.ckd2.UseVisualStyleBackColor = true;
            // 
            // ckd3
            // 
            this.ckd3.AutoSize = true;
            this.ckd3.Checked = true;
            this.ckd3.CheckState = CheckState.Checked;
            this.ckd3.Location = new Point(15, 59);
            this.ckd3.Name = "ckd3";
            this.ckd3.Size = new Size(72, 16);
            this.ckd3.TabIndex = 3;
            this.ckd3.Tag = "";
            this.ckd3.Text = "";
            this.ckd3.UseVisualStyleBackColor = true;
            // 
            // ckd4
            // 
            this.ckd4.AutoSize = true;
            this.ckd4.Checked = true;
            this.ckd4.CheckState = CheckState.Checked;
            this.ckd4.Location = new Point(15, 79);
            this.ckd4.Name = "ckd4";
            this.ckd4.Size = new Size(72, 16);
            this.ckd4.TabIndex = 4;
            this.ckd4.Tag = "";
            this.ckd4.Text = "";
            this.ckd4.UseVisualStyleBackColor = true;
            // 
            // ckd5
            // 
            this.ckd5.AutoSize = true;
            this.ckd5.Location = new Point(15, 99);
            this.ckd5.Name = "ckd5";
            this.ckd5.Size = new Size(72, 16);
            this.ckd5.TabIndex = 5;
            this.ckd5.Tag = "";
            this.ckd5.Text = "";
            this.ckd5.UseVisualStyleBackColor = true;
            // 
            // ckd6
            // 
            this.ckd6.AutoSize = true;
            this.ckd6.Location = new Point(15, 124);
            this.ckd6.Name = "ckd6";
            this.ckd6.Size = new Size(72, 16);
            this.ckd6.TabIndex = 10;
            this.ckd6.Tag = "";
            this.ckd6.Text = "";
            this.ckd6.UseVisualStyleBackColor = true;
            // 
            // ckd7
            // 
            this.ckd7.AutoSize = true;
            this.ckd7.Location = new Point(15, 144);
            this.ckd7.Name = "ckd7";
            this.ckd7.Size = new Size(72, 16);
            this.ckd7.TabIndex = 9;
            this.ckd7.Tag = "";
            this.ckd7.Text = "";
            this.ckd7.UseVisualStyleBackColor = true;
            // 
            // ckd8
            // 
            this.ckd8.AutoSize = true;
            this.ckd8.Location = new Point(15, 164);
            this.ckd8.Name = "ckd8";
            this.ckd8.Size = new Size(72, 16);
            this.ckd8.TabIndex = 8;
            this.ckd8.Tag = "";
            this.ckd8.Text = "";
            this.ckd8.UseVisualStyleBackColor = true;
            // 
            // ckd9
            // 
            this.ckd9.AutoSize = true;
            this.ckd9.Location = new Point(15, 184);
            this.ckd9.Name = "ckd9";
            this.ckd9.Size = new Size(72, 16);
            this.ckd9.TabIndex = 7;
            this.ckd9.Tag = "";
            this.ckd9.Text = "";
            this.ckd9.UseVisualStyleBackColor = true;
            // 
            // ckd10
            // 
            this.ckd10.AutoSize = true;
            this.ckd10.Location = new Point(15, 211);
            this.ckd10.Name = "ckd10";
            this.ckd10.Size = new Size(72, 16);
            this.ckd10.TabIndex = 6;
            this.ckd10.Tag = "";
            this.ckd10.Text = "";
            this.ckd10.UseVisualStyleBackColor = true;
            // 
            // ckd11
            // 
            this.ckd11.AutoSize = true;
            this.ckd11.Location = new Point(15, 231);
            this.ckd11.Name = "ckd11";
            this.ckd11.Size = new Size(72, 16);
            this.ckd11.TabIndex = 11;
            this.ckd11.Tag = "";
            this.ckd11.Text = "";
            this.ckd11.UseVisualStyleBackColor = true;
            // 
            // ckd12
            // 
            this.ckd12.AutoSize = true;
            this.ckd12.Checked = true;
            this.ckd12.CheckState = CheckState.Checked;
            this.ckd12.Location = new Point(15, 251);
            this.ckd12.Name = "ckd12";
            this.ckd12.Size = new Size(72, 16);
            this.ckd12.TabIndex = 12;
            this.ckd12.Tag = "";
            this.ckd12.Text = "";
            this.ckd12.UseVisualStyleBackColor = true;
            // 
            // ckd13
            // 
            this.ckd13.AutoSize = true;
            this.ckd13.Location = new Point(15, 271);
            this.ckd13.Name = "ckd13";
            this.ckd13.Size = new Size(72, 16);
            this.ckd13.TabIndex = 13;
            this.ckd13.Text = "";
            this.ckd13.UseVisualStyleBackColor = true;
            // 
            // ckd14
            // 
            this.ckd14.AutoSize = true;
            this.ckd14.Location = new Point(15, 291);
            this.ckd14.Name = "ckd14";
            this.ckd14.Size = new Size(72, 16);
            this.ckd14.TabIndex = 14;
            this.ckd14.Tag = "";
            this.ckd14.Text = "";
            this.ckd14.UseVisualStyleBackColor = true;
            // 
            // ckd15
            // 
            this.ckd15.AutoSize = true;
            this.ckd15.Location = new Point(15, 311);
            this.ckd15.Name = "ckd15";
            this.ckd15.Size = new Size(72, 16);
            this.ckd15.TabIndex = 15;
            this.ckd15.Tag = "";
            this.ckd15.Text = "";
            this.ckd15.UseVisualStyleBackColor = true;
            // 
            // ckd16
            // 
            this.ckd16.AutoSize = true;
            this.ckd16.Location = new Point(15, 331);
            this.ckd16.Name = "ckd16";
            this.ckd16.Size = new Size(72, 16);
            this.ckd16.TabIndex = 16;
            this.ckd16.Tag = "";
            this.ckd16.Text = "";
            this.ckd16.UseVisualStyleBackColor = true;
            // 
            // ckd17
            // 
            this.ckd17.AutoSize = true;
            this.ckd17.Checked = true;
            this.ckd17.CheckState = CheckState.Checked;
            this.ckd17.Location = new Point(15, 351);
            this.ckd17.Name = "ckd17";
            this.ckd17.Size = new Size(72, 16);
            this.ckd17.TabIndex = 17;
            this.ckd17.Tag = "";
            this.ckd17.Text = "";
            this.ckd17.UseVisualStyleBackColor = true;
            // 
            // gb1
            // 
            this.gb1.Controls.Add(this.ckd18);
            this.gb1.Controls.Add(this.ckd10);
            this.gb1.Controls.Add(this.ckd1);
            this.gb1.Controls.Add(this.ckd17);
            this.gb1.Controls.Add(this.ckd2);
            this.gb1.Controls.Add(this.ckd16);
            this.gb1.Controls.Add(this.ckd3);
            this.gb1.Controls.Add(this.ckd15);
            this.gb1.Controls.Add(this.ckd4);
            this.gb1.Controls.Add(this.ckd14);
            this.gb1.Controls.Add(this.ckd5);
            this.gb1.Controls.Add(this.ckd13);
            this.gb1.Controls.Add(this.ckd9);
            this.gb1.Controls.Add(this.ckd12);
            this.gb1.Controls.Add(this.ckd8);
            this.gb1.Controls.Add(this.ckd11);
            this.gb1.Controls.Add(this.ckd7);
            this.gb1.Controls.Add(this.ckd6);
            this.gb1.Dock = DockStyle.Left;
            this.gb1.ForeColor = SystemColors.InfoText;
            this.gb1.Location = new Point(5, 5);
            this.gb1.Name = "gb1";
            this.gb1.Size = new Size(92, 391);
            this.gb1.TabIndex = 19;
            this.gb1.TabStop = false;
            this.gb1.Text = "";
            // 
            // ckd18
            // 
            this.ckd18.AutoSize = true;
            this.ckd18.Location = new Point(15, 369);
            this.ckd18.Name = "ckd18";
            this.ckd18.Size = new Size(72, 16);
            this.ckd18.TabIndex = 18;
            this.ckd18.Tag = "";
            this.ckd18.Text = "";
            this.ckd18.UseVisualStyleBackColor = true;
            // 
            // gb2
            // 
            this.gb2.Controls.Add(this.cko18);
            this.gb2.Controls.Add(this.cko10);
            this.gb2.Controls.Add(this.cko1);
            this.gb2.Controls.Add(this.cko17);
            this.gb2.Controls.Add(this.cko2);
            this.gb2.Controls.Add(this.cko16);
            this.gb2.Controls.Add(this.cko3);
            this.gb2.Controls.Add(this.cko15);
            this.gb2.Controls.Add(this.cko4);
            this.gb2.Controls.Add(this.cko14);
            this.gb2.Controls.Add(this.cko5);
            this.gb2.Controls.Add(this.cko13);
            this.gb2.Controls.Add(this.cko9);
            this.gb2.Controls.Add(this.cko12);
            this.gb2.Controls.Add(this.cko8);
            this.gb2.Controls.Add(this.cko11);
            this.gb2.Controls.Add(this.cko7);
            this.gb2.Controls.Add(this.cko6);
            this.gb2.Dock = DockStyle.Left;
            this.gb2.ForeColor = SystemColors.InfoText;
            this.gb2.Location = new Point(97, 5);
            this.gb2.Name = "gb2";
            this.gb2.Size = new Size(99, 391);
            this.gb2.TabIndex = 20;
            this.gb2.TabStop = false;
            this.gb2.Text = "";
            // 
            // cko18
            // 
            this.cko18.AutoSize = true;
            this.cko18.Location = new Point(18, 369);
            this.cko18.Name = "cko18";
            this.cko18.Size = new Size(72, 16);
            this.cko18.TabIndex = 36;
            this.cko18.Tag = "";
            this.cko18.Text = "";
            this.cko18.UseVisualStyleBackColor = true;
            // 
            // cko10
            // 
            this.cko10.AutoSize = true;
            this.cko10.Checked = true;
            this.cko10.CheckState = CheckState.Checked;
            this.cko10.Location = new Point(18, 211);
            this.cko10.Name = "cko10";
            this.cko10.Size = new Size(72, 16);
            this.cko10.TabIndex = 24;
            this.cko10.Tag = "";
            this.cko10.Text = "";
            this.cko10.UseVisualStyleBackColor = true;
            // 
            // cko1
            // 
            this.cko1.AutoSize = true;
            this.cko1.Location = new Point(18, 19);
            this.cko1.Name = "cko1";
            this.cko1.Size = new Size(72, 16);
            this.cko1.TabIndex = 19;
            this.cko1.Tag = "";
            this.cko1.Text = "";
            this.cko1.UseVisualStyleBackColor = true;
            // 
            // cko17
            // 
            this.cko17.AutoSize = true;
            this.cko17.Location = new Point(18, 351);
            this.cko17.Name = "cko17";
            this.cko17.Size = new Size(72, 16);
            this.cko17.TabIndex = 35;
            this.cko17.Tag = "";
            this.cko17.Text = "";
            this.cko17.UseVisualStyleBackColor = true;
            // 
            // cko2
            // 
            this.cko2.AutoSize = true;
            this.cko2.Location = new Point(18, 39);
            this.cko2.Name = "cko2";
            this.cko2.Size = new Size(72, 16);
            this.cko2.TabIndex = 20;
            this.cko2.Tag = "";
            this.cko2.Text = "";
            this.cko2.UseVisualStyleBackColor = true;
            // 
            // cko16
            // 
            this.cko16.AutoSize = true;
            this.cko16.Location = new Point(18, 331);
            this.cko16.Name = "cko16";
            this.cko16.Size = new Size(72, 16);
            this.cko16.TabIndex = 34;
            this.cko16.Tag = "";
            this.cko16.Text = "";
            this.cko16.UseVisualStyleBackColor = true;
            // 
            // cko3
            // 
            this.cko3.AutoSize = true;
            this.cko3.Location = new Point(18, 59);
            this.cko3.Name = "cko3";
            this.cko3.Size = new Size(72, 16);
            this.cko3.TabIndex = 21;
            this.cko3.Tag = "";
            this.cko3.Text = "";
            this.cko3.UseVisualStyleBackColor = true;
            // 
            // cko15
            // 
            this.cko15.AutoSize = true;
            this.cko15.Location = new Point(18, 311);
            this.cko15.Name = "cko15";
            this.cko15.Size = new Size(72, 16);
            this.cko15.TabIndex = 33;
            this.cko15.Tag = "";
            this.cko15.Text = "";
            this.cko15.UseVisualStyleBackColor = true;
            // 
            // cko4
            // 
            this.cko4.AutoSize = true;
            this.cko4.Location = new Point(18, 79);
            this.cko4.Name = "cko4";
            this.cko4.Size = new Size(72, 16);
            this.cko4.TabIndex = 22;
            this.cko4.Tag = "";
            this.cko4.Text = "";
            this.cko4.UseVisualStyleBackColor = true;
            // 
            // cko14
            // 
            this.cko14.AutoSize = true;
            this.cko14.Checked = true;
            this.cko14.CheckState = CheckState.Checked;
            this.cko14.Location = new Point(18, 291);
            this.cko14.Name = "cko14";
            this.cko14.Size = new Size(72, 16);
            this.cko14.TabIndex = 32;
            this.cko14.Tag = "";
            this.cko14.Text = "";
            this.cko14.UseVisualStyleBackColor = true;
            // 
            // cko5
            // 
            this.cko5.AutoSize = true;
            this.cko5.Checked = true;
            this.cko5.CheckState = CheckState.Checked;
            this.cko5.Location = new Point(18, 99);
            this.cko5.Name = "cko5";
            this.cko5.Size = new Size(72, 16);
            this.cko5.TabIndex = 23;
            this.cko5.Tag = "";
            this.cko5.Text = "";
            this.cko5.UseVisualStyleBackColor = true;
            // 
            // cko13
            // 
            this.cko13.AutoSize = true;
            this.cko13.Location = new Point(18, 271);
            this.cko13.Name = "cko13";
            this.cko13.Size = new Size(72, 16);
            this.cko13.TabIndex = 31;
            this.cko13.Text = "";
            this.cko13.UseVisualStyleBackColor = true;
            // 
            // cko9
            // 
            this.cko9.AutoSize = true;
            this.cko9.Location = new Point(18, 184);
            this.cko9.Name = "cko9";
            this.cko9.Size = new Size(72, 16);
            this.cko9.TabIndex = 25;
            this.cko9.Tag = "";
            this.cko9.Text = "";
            this.cko9.UseVisualStyleBackColor = true;
            // 
            // cko12
            // 
            this.cko12.AutoSize = true;
            this.cko12.Location = new Point(18, 251);
            this.cko12.Name = "cko12";
            this.cko12.Size = new Size(72, 16);
            this.cko12.TabIndex = 30;
            this.cko12.Tag = "";
            this.cko12.Text = "";
            this.cko12.UseVisualStyleBackColor = true;
            // 
            // cko8
            // 
            this.cko8.AutoSize = true;
            this.cko8.Location = new Point(18, 164);
            this.cko8.Name = "cko8";
            this.cko8.Size = new Size(72, 16);
            this.cko8.TabIndex = 26;
            this.cko8.Tag = "";
            this.cko8.Text = "";
            this.cko8.UseVisualStyleBackColor = true;
            // 
            // cko11
            // 
            this.cko11.AutoSize = true;
            this.cko11.Location = new Point(18, 231);
            this.cko11.Name = "cko11";
            this.cko11.Size = new Size(72, 16);
            this.cko11.TabIndex = 29;
            this.cko11.Tag = "";
            this.cko11.Text = "";
            this.cko11.UseVisualStyleBackColor = true;
            // 
            // cko7
            // 
            this.cko7.AutoSize = true;
            this.cko7.Location = new Point(18, 144);
            this.cko7.Name = "cko7";
            this.cko7.Size = new Size(72, 16);
            this.cko7.TabIndex = 27;
            this.cko7.Tag = "";
            this.cko7.Text = "";
            this.cko7.UseVisualStyleBackColor = true;
            // 
            // cko6
            // 
            this.cko6.AutoSize = true;
            this.cko6.Location = new Point(18, 124);
            this.cko6.Name = "cko6";
            this.cko6.Size = new Size(72, 16);
            this.cko6.TabIndex = 28;
            this.cko6.Tag = "";
            this.cko6.Text = "";
            this.cko6.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lb1);
            this.groupBox3.Controls.Add(this.panel4);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.panel3);
            this.groupBox3.Dock = DockStyle.Fill;
            this.groupBox3.ForeColor = SystemColors.InfoText;
            this.groupBox3.Location = new Point(196, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(308, 391);
            this.groupBox3.TabIndex = 21;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "";
            // 
            // lb1
            // 
            this.lb1.Dock = DockStyle.Fill;
            this.lb1.FormattingEnabled = true;
            this.lb1.ItemHeight = 12;
            this.lb1.Location = new Point(3, 69);
            this.lb1.Name = "lb1";
            this.lb1.Size = new Size(246, 268);
            this.lb1.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.button2);
            this.panel4.Dock = DockStyle.Right;
            this.panel4.Location = new Point(249, 69);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(56, 269);
            this.panel4.TabIndex = 5;
            // 
            // button2
            // 
            this.button2.Location = new Point(2, 1);
            this.button2.Name = "button2";
            this.button2.Size = new Size(48, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // label3
            // 
            this.label3.Dock = DockStyle.Bottom;
            this.label3.Location = new Point(3, 338);
            this.label3.Name = "label3";
            this.label3.Size = new Size(302, 50);
            this.label3.TabIndex = 6;
            this.label3.Text = "";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.textBox1);
            this.panel3.Controls.Add(this.button1);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(3, 17);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(302, 52);
            this.panel3.TabIndex = 3;
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(0, 25);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(247, 21);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "";
            // 
            // button1
            // 
            this.button1.Location = new Point(247, 23);
            this.button1.Name = "button1";
            this.button1.Size = new Size(50, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 10);
            this.label2.Name = "label2";
            this.label2.Size = new Size(209, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "";
            // 
            // bDoKeyReport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(509, 438);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.gb2);
            this.Controls.Add(this.gb1);
            this.Name = "bDoKeyReport";
            this.Padding = new Padding(5);
            this.Text = "";
            this.Load += new EventHandler(this.bDoKeyReport_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.gb1, 0);
            this.Controls.SetChildIndex(this.gb2, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.gb1.ResumeLayout(false);
            this.gb1.PerformLayout();
            this.gb2.ResumeLayout(false);
            this.gb2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Keeps the selected note so that IsOther can be passed to Where as a predicate that keeps
        /// every other string.
        /// </summary>
        private sealed class ValueFilter
        {
            public string mystr;
            public bool IsOther(string n)
            {
                return n != mystr;
            }
        }

    }
}
