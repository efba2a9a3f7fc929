/*
 * Hero picker. LoadHeroStr lists the heroes of the given cities through the owning settings
 * dialog and selects those whose ids are in the comma list it is given; on OK hidString holds the
 * selected heroes' ids and CityString their cities' ids, both comma lists.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class EditeFrmHero : aDialog
    {
        private ListObjectBox listObjectBox1;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

        public string hidString = "";
        public string CityString = "";

        public EditeFrmHero()
        {
            InitializeComponent();
        }

        public void LoadHeroStr(aConfigDialog owner, string hidStr, List<int> cids)
        {
            hidString = hidStr ?? "";
            List<ItemHero> heros = new List<ItemHero>();
            foreach (int cid in cids)
                heros.AddRange(owner.GetCityHeros(cid));
            listObjectBox1.RemoveAll();
            listObjectBox1.BindObjects = ListObjectBox.CreateList(heros);
            List<int> hids = AP.getCids(hidString);
            listObjectBox1.SetSelects(heros.Where(h => hids.Contains(h.hid)).ToList());
        }

        protected override bool BeforeOK()
        {
            List<ItemHero> sel = listObjectBox1.SelectObjects.ToArray().Select(n => n as ItemHero).ToList();
            hidString = AP.getListCidStr(sel.Select(h => h.hid).ToList());
            CityString = AP.getListCidStr(sel.Select(h => h.cid).Distinct().ToList());
            return base.BeforeOK();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listObjectBox1 = new ListObjectBox(this.components);
            this.SuspendLayout();
            this.listObjectBox1.Dock = DockStyle.Fill;
            this.listObjectBox1.IntegralHeight = false;
            this.listObjectBox1.ItemHeight = 12;
            this.listObjectBox1.Name = "listObjectBox1";
            this.listObjectBox1.SelectionMode = SelectionMode.MultiExtended;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 400);
            this.Controls.Add(this.listObjectBox1);
            this.Controls.SetChildIndex(this.listObjectBox1, 0);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Name = "EditeFrmHero";
            this.Text = "选择武将";
            this.ResumeLayout(false);
        }
    }
}
