/*
 * The rest of the 自动强化 settings dialog: its constructor and controls, the Load and button
 * workers that fetch cities, armour and heroes, the four armour jobs the buttons queue, and the
 * city pickers, menus and confirmations. Left: the job switches, the 铁匠铺 and 马厩 cities, the
 * strengthening parameters and the list of pieces to strengthen. Right: the armour picker with its
 * job buttons, the cities and heroes for 换装, and the saved armour sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal partial class ConfigFrmQiangHua : aConfigDialog
    {
        public ConfigFrmQiangHua()
        {
            InitializeComponent();
            _at = AutoType.自动强化;
            citys = new List<rxcityi>();
            armors = new List<Armor>();
        }

        private static string K(int id)
        {
            return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(id);
        }

        /// <summary>
        /// Load: the cities, then the armour into the picker.
        /// </summary>
        private void vb(object x)
        {
            try
            {
                if (IsDisposed) return;
                Invoke(new Action<string, bool>(SetButtonState), K(13874), false);
                citys = GetUserCitys();
                if (IsDisposed) return;
                Invoke(new Action(() =>
                {
                    listObjectBox3.RemoveAll();
                    listObjectBox3.BindObjects = ListObjectBox.CreateList(citys);
                }));
                checkThreadArmor();
                if (!IsDisposed) Invoke(new Action<List<Armor>>(checkFileter), armors);
            }
            catch (Exception ex)
            {
                ThreadFunction(ex.Message);
            }
            finally
            {
                if (!IsDisposed) Invoke(new Action<string, bool>(SetButtonState), K(13874), true);
            }
        }

        /// <summary>
        /// button1: fetches the armour again.
        /// </summary>
        private void vd(object x)
        {
            try
            {
                if (IsDisposed) return;
                Invoke(new Action<string, bool>(SetButtonState), K(464), false);
                armors = new List<Armor>();
                checkThreadArmor();
                if (!IsDisposed) Invoke(new Action<List<Armor>>(checkFileter), armors);
            }
            catch (Exception ex)
            {
                ThreadFunction(ex.Message);
            }
            finally
            {
                if (!IsDisposed) Invoke(new Action<string, bool>(SetButtonState), K(464), true);
            }
        }

        /// <summary>
        /// button2: the heroes of the city selected in listObjectBox3.
        /// </summary>
        private void vg(object x)
        {
            loadHeros(K(490), () => listObjectBox3.SelectObjects.ToArray().Select(n => n as rxcityi).ToList());
        }

        /// <summary>
        /// button3: the heroes of every city.
        /// </summary>
        private void vj(object x)
        {
            loadHeros(K(2868), () => citys);
        }

        private void loadHeros(string btnName, Func<List<rxcityi>> cityList)
        {
            try
            {
                if (IsDisposed) return;
                Invoke(new Action<string, bool>(SetButtonState), btnName, false);
                List<rxcityi> cl = (List<rxcityi>)Invoke(cityList);
                List<ItemHero> heros = new List<ItemHero>();
                foreach (rxcityi c in cl)
                    heros.AddRange(GetCityHeros(c.cid));
                if (IsDisposed) return;
                Invoke(new Action(() =>
                {
                    listObjectBox4.RemoveAll();
                    listObjectBox4.BindObjects = ListObjectBox.CreateList(heros);
                }));
            }
            catch (Exception ex)
            {
                ThreadFunction(ex.Message);
            }
            finally
            {
                if (!IsDisposed) Invoke(new Action<string, bool>(SetButtonState), btnName, true);
            }
        }

        /// <summary>
        /// Fetches the armour into armors when it holds none yet.
        /// </summary>
        private void checkThreadArmor()
        {
            if (armors.Count > 0 || GC == null || !GC.IsOnLine)
                return;
            List<Armor> al;
            int maxCount;
            string err;
            if (GetArmors(out al, out maxCount, out err) && al != null)
                armors = al;
            else
                ThreadFunction(err);
        }

        /// <summary>
        /// Asks the user to confirm the job named by caption.
        /// </summary>
        private bool CheckOpration(string caption)
        {
            return MessageBox.Show(caption, "操作确认", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes;
        }

        private sealed class TvCountJob
        {
            public List<Armor> q;
            public ConfigFrmQiangHua form;
            public void Run(object x) { form.thTvCount(x); }
        }

        private sealed class TvDeleteJob
        {
            public List<Armor> q;
            public ConfigFrmQiangHua form;
            public void Run(object x) { form.th_TvDelete(x); }
        }

        private sealed class TvRemoveJob
        {
            public List<Armor> q;
            public ConfigFrmQiangHua form;
            public void Run(object x) { form.th_TvRemove(x); }
        }

        private sealed class ArmorOperationJob
        {
            public List<Armor> q;
            public ConfigFrmQiangHua form;
            public void Run(object x) { form.armorOpration(x as List<Armor>); }
        }

        private bool pickCity(ref int cid, TextBox nameBox)
        {
            using (EditeFrmUserCity f = new EditeFrmUserCity())
            {
                if (citys.Count == 0)
                    citys = GetUserCitys();
                f.LoadCitys(citys, cid > 0 ? cid.ToString() : "");
                f.SetCheckType(true);
                if (f.ShowDialog(this) != DialogResult.OK)
                    return false;
                List<int> ids = AP.getCidStrList(f.result);
                if (ids.Count == 0)
                    return false;
                int id = ids[0];
                rxcityi c = citys.Find(n => n.cid == id);
                cid = id;
                nameBox.Text = c == null ? id.ToString() : c.name;
                return true;
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            pickCity(ref TieJianCid, textBox1);
        }

        private void button5_Click(object sender, EventArgs e)
        {
            pickCity(ref MaJiuCid, textBox2);
        }

        private void 换装ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ItemHero h = listObjectBox4.SelectObject as ItemHero;
            if (h == null)
            {
                MessageBox.Show("请选择武将");
                return;
            }
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(thStartArmor), h);
        }

        private void sortHeros(Func<ItemHero, int> key)
        {
            List<ItemHero> hs = listObjectBox4.BindObjects.ToArray().Select(n => n as ItemHero).OrderByDescending(key).ToList();
            listObjectBox4.RemoveAll();
            listObjectBox4.BindObjects = ListObjectBox.CreateList(hs);
        }

        private void 按等级排序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sortHeros(h => h.level);
        }

        private void 按初内政排序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sortHeros(h => h.cAffairs);
        }

        private void 按初勇武排序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sortHeros(h => h.cBravery);
        }

        private void 按初智力排序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sortHeros(h => h.cWisdom);
        }

        /// <summary>
        /// Adds the ticked armour with the parameters on the left, one entry a piece.
        /// </summary>
        private void 增加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Armor> al = rxp_AmrorCheck1.getResultArmors();
            if (al.Count == 0)
            {
                MessageBox.Show(K(15130));
                return;
            }
            foreach (Armor a in al)
            {
                foreach (ConfigQiangHua.ItemQiangHua old in listObjectBox2.BindObjects.ToArray().Select(n => n as ConfigQiangHua.ItemQiangHua).Where(n => n.sid == a.sid).ToList())
                    listObjectBox2.RemoveObject(old);
                ConfigQiangHua.ItemQiangHua qhi = CreatedQuanhuaItem();
                qhi.sid = a.sid;
                qhi.sname = a.name;
                qhi.partid = a.part;
                listObjectBox2.AddObject(qhi);
            }
        }

        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listObjectBox2.RemoveSelected();
        }

        /// <summary>
        /// Gives the selected entries the parameters on the left.
        /// </summary>
        private void 修改ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ConfigQiangHua.ItemQiangHua n in listObjectBox2.SelectObjects.ToArray().Select(o => o as ConfigQiangHua.ItemQiangHua))
            {
                ConfigQiangHua.ItemQiangHua p = CreatedQuanhuaItem();
                n.daoju1 = p.daoju1;
                n.daoju2 = p.daoju2;
                n.formtime = p.formtime;
                n.jianege = p.jianege;
                n.Totletime = p.Totletime;
                n.maxlevel = p.maxlevel;
            }
            listObjectBox2.Uplistdate();
        }

        private void 将此套装增加到强化表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConfigQiangHua.item1Tao t = listObjectBox5.SelectObject as ConfigQiangHua.item1Tao;
            if (t == null)
            {
                MessageBox.Show("请选择套装");
                return;
            }
            thSuitArmor(t);
        }

        private void button12_Click(object sender, EventArgs e)
        {
            listObjectBox5.RemoveSelected();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.panel6 = new Panel();
            this.panel7 = new Panel();
            this.groupBox2 = new GroupBox();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.checkBox2 = new CheckBox();
            this.checkBox5 = new CheckBox();
            this.checkBox1 = new CheckBox();
            this.button6 = new Button();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.button4 = new Button();
            this.label3 = new Label();
            this.textBox2 = new TextBox();
            this.button5 = new Button();
            this.groupBox3 = new GroupBox();
            this.panel8 = new Panel();
            this.checkBox3 = new CheckBox();
            this.checkBox4 = new CheckBox();
            this.label15 = new Label();
            this.numericUpDown1 = new NumericUpDown();
            this.label6 = new Label();
            this.numericUpDown2 = new NumericUpDown();
            this.label7 = new Label();
            this.numericUpDown3 = new NumericUpDown();
            this.label8 = new Label();
            this.label9 = new Label();
            this.numericUpDown4 = new NumericUpDown();
            this.label10 = new Label();
            this.label11 = new Label();
            this.numericUpDown5 = new NumericUpDown();
            this.label13 = new Label();
            this.label12 = new Label();
            this.numericUpDown6 = new NumericUpDown();
            this.label14 = new Label();
            this.groupBox4 = new GroupBox();
            this.listObjectBox2 = new ListObjectBox(this.components);
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.增加ToolStripMenuItem = new ToolStripMenuItem();
            this.删除ToolStripMenuItem = new ToolStripMenuItem();
            this.修改ToolStripMenuItem = new ToolStripMenuItem();
            this.将此套装增加到强化表ToolStripMenuItem = new ToolStripMenuItem();
            this.AmorManager = new GroupBox();
            this.rxp_AmrorCheck1 = new rxp_AmrorCheck();
            this.panel3 = new Panel();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.button1 = new Button();
            this.button7 = new Button();
            this.button8 = new Button();
            this.button9 = new Button();
            this.button10 = new Button();
            this.groupBox6 = new GroupBox();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.label4 = new Label();
            this.label5 = new Label();
            this.listObjectBox3 = new ListObjectBox(this.components);
            this.listObjectBox4 = new ListObjectBox(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.换装ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.按等级排序ToolStripMenuItem = new ToolStripMenuItem();
            this.按初内政排序ToolStripMenuItem = new ToolStripMenuItem();
            this.按初勇武排序ToolStripMenuItem = new ToolStripMenuItem();
            this.按初智力排序ToolStripMenuItem = new ToolStripMenuItem();
            this.panel4 = new Panel();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button11 = new Button();
            this.groupBox7 = new GroupBox();
            this.listObjectBox5 = new ListObjectBox(this.components);
            this.panel5 = new Panel();
            this.button12 = new Button();
            this.button13 = new Button();
            foreach (NumericUpDown n in new[] { numericUpDown1, numericUpDown2, numericUpDown3, numericUpDown4, numericUpDown5, numericUpDown6 })
                ((ISupportInitialize)n).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2: the two halves
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.panel6, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel7, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.panel6.Dock = DockStyle.Fill;
            this.panel6.Name = "panel6";
            this.panel6.Controls.Add(this.groupBox4);
            this.panel6.Controls.Add(this.groupBox3);
            this.panel6.Controls.Add(this.groupBox2);
            this.panel7.Dock = DockStyle.Fill;
            this.panel7.Name = "panel7";
            this.panel7.Controls.Add(this.AmorManager);
            this.panel7.Controls.Add(this.groupBox6);
            this.panel7.Controls.Add(this.groupBox7);
            // 
            // groupBox2: switches and cities
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel5);
            this.groupBox2.Dock = DockStyle.Top;
            this.groupBox2.Height = 140;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "强化设置";
            this.tableLayoutPanel5.ColumnCount = 3;
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel5.RowCount = 4;
            for (int i = 0; i < 4; i++)
                this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel5.Controls.Add(this.checkBox2, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.checkBox5, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.checkBox1, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.button6, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.textBox1, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.button4, 2, 2);
            this.tableLayoutPanel5.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.textBox2, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.button5, 2, 3);
            this.tableLayoutPanel5.Dock = DockStyle.Fill;
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.checkBox2.AutoSize = true;
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Text = "启用强化";
            this.checkBox5.AutoSize = true;
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Text = "成功后继续";
            this.checkBox1.AutoSize = true;
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "启用修理";
            this.button6.Dock = DockStyle.Fill;
            this.button6.Name = "button6";
            this.button6.Text = "武将";
            this.button6.Click += new EventHandler(this.button6_Click);
            this.label2.Dock = DockStyle.Fill;
            this.label2.Name = "label2";
            this.label2.Text = "铁匠铺";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            this.textBox1.Dock = DockStyle.Fill;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.button4.Dock = DockStyle.Fill;
            this.button4.Name = "button4";
            this.button4.Text = "选择";
            this.button4.Click += new EventHandler(this.button4_Click);
            this.label3.Dock = DockStyle.Fill;
            this.label3.Name = "label3";
            this.label3.Text = "马厩";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            this.textBox2.Dock = DockStyle.Fill;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.button5.Dock = DockStyle.Fill;
            this.button5.Name = "button5";
            this.button5.Text = "选择";
            this.button5.Click += new EventHandler(this.button5_Click);
            // 
            // groupBox3: parameters of a new entry
            // 
            this.groupBox3.Controls.Add(this.panel8);
            this.groupBox3.Dock = DockStyle.Top;
            this.groupBox3.Height = 130;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Text = "强化参数";
            this.panel8.Dock = DockStyle.Fill;
            this.panel8.Name = "panel8";
            this.panel8.Controls.AddRange(new Control[] { checkBox3, checkBox4, label15, numericUpDown1, label6, numericUpDown2, label7, numericUpDown3, label8,
                label9, numericUpDown4, label10, label11, numericUpDown5, label13, label12, numericUpDown6, label14 });
            this.checkBox3.Location = new Point(6, 4);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new Size(80, 20);
            this.checkBox3.Text = "道具1";
            this.checkBox4.Location = new Point(96, 4);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new Size(80, 20);
            this.checkBox4.Text = "道具2";
            this.label15.Location = new Point(6, 32);
            this.label15.Name = "label15";
            this.label15.Size = new Size(50, 20);
            this.label15.Text = "开始";
            this.numericUpDown1.Location = new Point(60, 30);
            this.numericUpDown1.Maximum = 23;
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new Size(40, 21);
            this.label6.Location = new Point(102, 32);
            this.label6.Name = "label6";
            this.label6.Size = new Size(16, 20);
            this.label6.Text = "时";
            this.numericUpDown2.Location = new Point(120, 30);
            this.numericUpDown2.Maximum = 59;
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new Size(40, 21);
            this.label7.Location = new Point(162, 32);
            this.label7.Name = "label7";
            this.label7.Size = new Size(16, 20);
            this.label7.Text = "分";
            this.numericUpDown3.Location = new Point(180, 30);
            this.numericUpDown3.Maximum = 59;
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new Size(40, 21);
            this.label8.Location = new Point(222, 32);
            this.label8.Name = "label8";
            this.label8.Size = new Size(16, 20);
            this.label8.Text = "秒";
            this.label9.Location = new Point(6, 58);
            this.label9.Name = "label9";
            this.label9.Size = new Size(50, 20);
            this.label9.Text = "间隔";
            this.numericUpDown4.Location = new Point(60, 56);
            this.numericUpDown4.Maximum = 86400;
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new Size(60, 21);
            this.label10.Location = new Point(122, 58);
            this.label10.Name = "label10";
            this.label10.Size = new Size(20, 20);
            this.label10.Text = "秒";
            this.label11.Location = new Point(6, 84);
            this.label11.Name = "label11";
            this.label11.Size = new Size(50, 20);
            this.label11.Text = "总时长";
            this.numericUpDown5.Location = new Point(60, 82);
            this.numericUpDown5.Maximum = 100000;
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new Size(60, 21);
            this.label13.Location = new Point(122, 84);
            this.label13.Name = "label13";
            this.label13.Size = new Size(30, 20);
            this.label13.Text = "分钟";
            this.label12.Location = new Point(156, 84);
            this.label12.Name = "label12";
            this.label12.Size = new Size(50, 20);
            this.label12.Text = "强化到";
            this.numericUpDown6.Location = new Point(208, 82);
            this.numericUpDown6.Maximum = 100;
            this.numericUpDown6.Name = "numericUpDown6";
            this.numericUpDown6.Size = new Size(45, 21);
            this.numericUpDown6.Value = 10;
            this.label14.Location = new Point(255, 84);
            this.label14.Name = "label14";
            this.label14.Size = new Size(20, 20);
            this.label14.Text = "级";
            // 
            // groupBox4: pieces to strengthen
            // 
            this.groupBox4.Controls.Add(this.listObjectBox2);
            this.groupBox4.Dock = DockStyle.Fill;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Text = "强化表";
            this.listObjectBox2.ContextMenuStrip = this.contextMenuStrip2;
            this.listObjectBox2.Dock = DockStyle.Fill;
            this.listObjectBox2.HorizontalScrollbar = true;
            this.listObjectBox2.IntegralHeight = false;
            this.listObjectBox2.ItemHeight = 12;
            this.listObjectBox2.Name = "listObjectBox2";
            this.listObjectBox2.SelectionMode = SelectionMode.MultiExtended;
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] { 增加ToolStripMenuItem, 删除ToolStripMenuItem, 修改ToolStripMenuItem, 将此套装增加到强化表ToolStripMenuItem });
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.增加ToolStripMenuItem.Text = "增加";
            this.增加ToolStripMenuItem.Click += new EventHandler(this.增加ToolStripMenuItem_Click);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new EventHandler(this.删除ToolStripMenuItem_Click);
            this.修改ToolStripMenuItem.Text = "修改";
            this.修改ToolStripMenuItem.Click += new EventHandler(this.修改ToolStripMenuItem_Click);
            this.将此套装增加到强化表ToolStripMenuItem.Text = "将此套装增加到强化表";
            this.将此套装增加到强化表ToolStripMenuItem.Click += new EventHandler(this.将此套装增加到强化表ToolStripMenuItem_Click);
            // 
            // AmorManager: armour picker and its jobs
            // 
            this.AmorManager.Controls.Add(this.rxp_AmrorCheck1);
            this.AmorManager.Controls.Add(this.panel3);
            this.AmorManager.Dock = DockStyle.Fill;
            this.AmorManager.Name = "AmorManager";
            this.AmorManager.Text = "装备";
            this.rxp_AmrorCheck1.Dock = DockStyle.Fill;
            this.rxp_AmrorCheck1.Name = "rxp_AmrorCheck1";
            this.panel3.Controls.Add(this.tableLayoutPanel3);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Height = 60;
            this.panel3.Name = "panel3";
            this.tableLayoutPanel3.ColumnCount = 3;
            for (int i = 0; i < 3; i++)
                this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.button1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.button7, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.button8, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.button9, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.button10, 1, 1);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.button1.Dock = DockStyle.Fill;
            this.button1.Name = "button1";
            this.button1.Text = "刷新装备";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button7.Dock = DockStyle.Fill;
            this.button7.Name = "button7";
            this.button7.Text = "加载";
            this.button7.Click += new EventHandler(this.button7_Click);
            this.button8.Dock = DockStyle.Fill;
            this.button8.Name = "button8";
            this.button8.Text = "解除";
            this.button8.Click += new EventHandler(this.button8_Click);
            this.button9.Dock = DockStyle.Fill;
            this.button9.Name = "button9";
            this.button9.Text = "移除";
            this.button9.Click += new EventHandler(this.button9_Click);
            this.button10.Dock = DockStyle.Fill;
            this.button10.Name = "button10";
            this.button10.Text = "强化";
            this.button10.Click += new EventHandler(this.button10_Click);
            // 
            // groupBox6: cities and heroes for 换装
            // 
            this.groupBox6.Controls.Add(this.tableLayoutPanel4);
            this.groupBox6.Controls.Add(this.panel4);
            this.groupBox6.Dock = DockStyle.Bottom;
            this.groupBox6.Height = 190;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Text = "武将换装";
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.label5, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.listObjectBox3, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.listObjectBox4, 1, 1);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.label4.Dock = DockStyle.Fill;
            this.label4.Name = "label4";
            this.label4.Text = "城池";
            this.label5.Dock = DockStyle.Fill;
            this.label5.Name = "label5";
            this.label5.Text = "武将";
            this.listObjectBox3.Dock = DockStyle.Fill;
            this.listObjectBox3.IntegralHeight = false;
            this.listObjectBox3.ItemHeight = 12;
            this.listObjectBox3.Name = "listObjectBox3";
            this.listObjectBox4.ContextMenuStrip = this.contextMenuStrip1;
            this.listObjectBox4.Dock = DockStyle.Fill;
            this.listObjectBox4.IntegralHeight = false;
            this.listObjectBox4.ItemHeight = 12;
            this.listObjectBox4.Name = "listObjectBox4";
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { 换装ToolStripMenuItem, toolStripSeparator1, 按等级排序ToolStripMenuItem, 按初内政排序ToolStripMenuItem, 按初勇武排序ToolStripMenuItem, 按初智力排序ToolStripMenuItem });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.换装ToolStripMenuItem.Text = "换装";
            this.换装ToolStripMenuItem.Click += new EventHandler(this.换装ToolStripMenuItem_Click);
            this.按等级排序ToolStripMenuItem.Text = "按等级排序";
            this.按等级排序ToolStripMenuItem.Click += new EventHandler(this.按等级排序ToolStripMenuItem_Click);
            this.按初内政排序ToolStripMenuItem.Text = "按初内政排序";
            this.按初内政排序ToolStripMenuItem.Click += new EventHandler(this.按初内政排序ToolStripMenuItem_Click);
            this.按初勇武排序ToolStripMenuItem.Text = "按初勇武排序";
            this.按初勇武排序ToolStripMenuItem.Click += new EventHandler(this.按初勇武排序ToolStripMenuItem_Click);
            this.按初智力排序ToolStripMenuItem.Text = "按初智力排序";
            this.按初智力排序ToolStripMenuItem.Click += new EventHandler(this.按初智力排序ToolStripMenuItem_Click);
            this.panel4.Controls.Add(this.button11);
            this.panel4.Controls.Add(this.button3);
            this.panel4.Controls.Add(this.button2);
            this.panel4.Dock = DockStyle.Bottom;
            this.panel4.Height = 30;
            this.panel4.Name = "panel4";
            this.button2.Location = new Point(4, 3);
            this.button2.Name = "button2";
            this.button2.Size = new Size(80, 24);
            this.button2.Text = "载入武将";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button3.Location = new Point(90, 3);
            this.button3.Name = "button3";
            this.button3.Size = new Size(80, 24);
            this.button3.Text = "全部武将";
            this.button3.Click += new EventHandler(this.button3_Click);
            this.button11.Location = new Point(176, 3);
            this.button11.Name = "button11";
            this.button11.Size = new Size(80, 24);
            this.button11.Text = "换装";
            this.button11.Click += new EventHandler(this.换装ToolStripMenuItem_Click);
            // 
            // groupBox7: saved armour sets
            // 
            this.groupBox7.Controls.Add(this.listObjectBox5);
            this.groupBox7.Controls.Add(this.panel5);
            this.groupBox7.Dock = DockStyle.Bottom;
            this.groupBox7.Height = 110;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Text = "套装";
            this.listObjectBox5.Dock = DockStyle.Fill;
            this.listObjectBox5.IntegralHeight = false;
            this.listObjectBox5.ItemHeight = 12;
            this.listObjectBox5.Name = "listObjectBox5";
            this.panel5.Controls.Add(this.button13);
            this.panel5.Controls.Add(this.button12);
            this.panel5.Dock = DockStyle.Right;
            this.panel5.Width = 96;
            this.panel5.Name = "panel5";
            this.button12.Location = new Point(6, 4);
            this.button12.Name = "button12";
            this.button12.Size = new Size(86, 24);
            this.button12.Text = "删除套装";
            this.button12.Click += new EventHandler(this.button12_Click);
            this.button13.Location = new Point(6, 32);
            this.button13.Name = "button13";
            this.button13.Size = new Size(86, 24);
            this.button13.Text = "加入强化表";
            this.button13.Click += new EventHandler(this.将此套装增加到强化表ToolStripMenuItem_Click);
            // 
            // ConfigFrmQiangHua
            // 
            this.panel1.Location = new Point(0, 560);
            this.panel1.Size = new Size(760, 41);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(760, 601);
            this.Controls.Add(this.tableLayoutPanel2);
            this.DelayNumerMax = 3600;
            this.DelayNumerMin = 5;
            this.DelayNumerTiJian = 20;
            this.DelayNumerValue = 20;
            this.Name = "ConfigFrmQiangHua";
            this.Text = "强化";
            this.Load += new EventHandler(this.ConfigFrmQiangHua_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            foreach (NumericUpDown n in new[] { numericUpDown1, numericUpDown2, numericUpDown3, numericUpDown4, numericUpDown5, numericUpDown6 })
                ((ISupportInitialize)n).EndInit();
            this.ResumeLayout(false);
        }
    }
}
