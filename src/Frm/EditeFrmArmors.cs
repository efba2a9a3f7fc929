/*
 * Armour set editor. It lists the pieces handed in through Armor, ticks those named by
 * LoadArmorString or by a saved set picked from Tao, and on OK returns the ticked pieces in
 * ArmorString as "(rid1:slot,rid2:sid)," parts, the form getPartArmors and getPartArmor read. In
 * 换装 mode the caller equips them on HeroID; in 将装登记 mode it saves them under ArmorName.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DraneTro.rObjects;
using item1Tao = DraneTro.rConfigs.ConfigQiangHua.item1Tao;

namespace DraneTro.Frm
{
    internal class EditeFrmArmors : aDialog
    {
        public enum EditeFrmArmorsMode
        {
            换装,
            将装登记
        }

        private static readonly Regex partRegex = new Regex(@"rid1:(-?\d+),rid2:(-?\d+)");

        /// <summary>
        /// Splits a set string into its "(rid1:slot,rid2:sid)" parts.
        /// </summary>
        public static IEnumerable<string> getPartArmors(string armorStr)
        {
            return partRegex.Matches(armorStr ?? "").Cast<Match>().Select(m => m.Value);
        }

        /// <summary>
        /// Reads the slot and the armour sid of one part; false when the text is no part.
        /// </summary>
        public static bool getPartArmor(string part, out int spart, out int sid)
        {
            spart = 0;
            sid = 0;
            Match m = partRegex.Match(part ?? "");
            if (!m.Success)
                return false;
            spart = int.Parse(m.Groups[1].Value);
            sid = int.Parse(m.Groups[2].Value);
            return true;
        }

        private CheckedListBox armorList;
        private ComboBox cbTao;
        private TextBox tbName;
        private RadioButton rbChange;
        private RadioButton rbSave;
        private TableLayoutPanel tlp;
        private List<Armor> armor = new List<Armor>();
        private List<item1Tao> tao = new List<item1Tao>();

        public EditeFrmArmors()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 可选的装备
        /// </summary>
        public List<Armor> Armor
        {
            get { return armor; }
            set
            {
                armor = value ?? new List<Armor>();
                List<int> ticked = selectedSids();
                armorList.Items.Clear();
                foreach (Armor a in armor)
                    armorList.Items.Add(a, ticked.Contains(a.sid));
            }
        }

        /// <summary>
        /// 已保存的套装
        /// </summary>
        public List<item1Tao> Tao
        {
            get { return tao; }
            set
            {
                tao = value ?? new List<item1Tao>();
                cbTao.Items.Clear();
                foreach (item1Tao t in tao)
                    cbTao.Items.Add(t);
            }
        }

        public EditeFrmArmorsMode EditeModel
        {
            get { return rbSave.Checked ? EditeFrmArmorsMode.将装登记 : EditeFrmArmorsMode.换装; }
        }

        public int HeroID { get; private set; }

        public string ArmorName
        {
            get { return tbName.Text.Trim(); }
        }

        public string ArmorString
        {
            get
            {
                return string.Concat(armorList.CheckedItems.Cast<Armor>().Select(a => string.Format("(rid1:{0},rid2:{1}),", a.spart, a.sid)));
            }
        }

        public void SetModel(EditeFrmArmorsMode mode, int hid)
        {
            HeroID = hid;
            rbChange.Checked = mode == EditeFrmArmorsMode.换装;
            rbSave.Checked = mode == EditeFrmArmorsMode.将装登记;
            rbChange.Enabled = hid > 0;
        }

        /// <summary>
        /// Ticks the pieces of a set string, either "(rid1:slot,rid2:sid)," parts or one
        /// "slot,sid" pair a line.
        /// </summary>
        public void LoadArmorString(string armorStr)
        {
            List<int> sids = getPartArmors(armorStr).Select(p => { int s, id; getPartArmor(p, out s, out id); return id; }).ToList();
            if (sids.Count == 0)
            {
                foreach (string line in (armorStr ?? "").Split('\n'))
                {
                    string[] v = line.Split(',');
                    int id;
                    if (v.Length >= 2 && int.TryParse(v[1].Trim(), out id))
                        sids.Add(id);
                }
            }
            for (int i = 0; i < armorList.Items.Count; i++)
                armorList.SetItemChecked(i, sids.Contains((armorList.Items[i] as Armor).sid));
        }

        private List<int> selectedSids()
        {
            return armorList.CheckedItems.Cast<Armor>().Select(a => a.sid).ToList();
        }

        private void cbTao_SelectedIndexChanged(object sender, EventArgs e)
        {
            item1Tao t = cbTao.SelectedItem as item1Tao;
            if (t == null)
                return;
            tbName.Text = t.name;
            LoadArmorString(t.paramentStr);
        }

        protected override bool BeforeOK()
        {
            if (rbSave.Checked && ArmorName == "")
            {
                MessageBox.Show("请输入套装名称");
                return false;
            }
            return base.BeforeOK();
        }

        private void InitializeComponent()
        {
            this.tlp = new TableLayoutPanel();
            this.armorList = new CheckedListBox();
            this.cbTao = new ComboBox();
            this.tbName = new TextBox();
            this.rbChange = new RadioButton();
            this.rbSave = new RadioButton();
            this.tlp.SuspendLayout();
            this.SuspendLayout();
            this.tlp.ColumnCount = 2;
            this.tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlp.RowCount = 4;
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlp.Controls.Add(new Label { Text = "套装", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight }, 0, 0);
            this.tlp.Controls.Add(this.cbTao, 1, 0);
            this.tlp.Controls.Add(new Label { Text = "名称", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight }, 0, 1);
            this.tlp.Controls.Add(this.tbName, 1, 1);
            this.tlp.Controls.Add(this.rbChange, 0, 2);
            this.tlp.Controls.Add(this.rbSave, 1, 2);
            this.tlp.Controls.Add(this.armorList, 0, 3);
            this.tlp.SetColumnSpan(this.armorList, 2);
            this.tlp.Dock = DockStyle.Fill;
            this.tlp.Name = "tlp";
            this.cbTao.Dock = DockStyle.Fill;
            this.cbTao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTao.Name = "cbTao";
            this.cbTao.SelectedIndexChanged += new EventHandler(this.cbTao_SelectedIndexChanged);
            this.tbName.Dock = DockStyle.Fill;
            this.tbName.Name = "tbName";
            this.rbChange.Text = "换装";
            this.rbChange.Checked = true;
            this.rbChange.Name = "rbChange";
            this.rbSave.Text = "将装登记";
            this.rbSave.Name = "rbSave";
            this.rbSave.AutoSize = true;
            this.armorList.Dock = DockStyle.Fill;
            this.armorList.CheckOnClick = true;
            this.armorList.IntegralHeight = false;
            this.armorList.Name = "armorList";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(360, 420);
            this.Controls.Add(this.tlp);
            this.Controls.SetChildIndex(this.tlp, 0);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Name = "EditeFrmArmors";
            this.Text = "将装";
            this.tlp.ResumeLayout(false);
            this.tlp.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
