/*
 * 一键购买资源: the cities whose markets buy (getList), the amounts of food, wood, rock and iron per
 * purchase, the purchase type sent with them (getType) and the number of rounds (nu1). OK keeps
 * the choice for next time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DraneTro.rControls;

namespace DraneTro.Frm
{
    internal class bDoKeyBuyResouce : aDOneKey
    {
        /// <summary>
        /// What OK keeps in savePath.
        /// </summary>
        public class BuyResouceConfig
        {
            public string citys = "";
            public int food;
            public int wood;
            public int rock;
            public int iron;
            public int type;
            public int loop;
        }

        public NumericUpDown nu1;
        private NumericUpDown nuFood;
        private NumericUpDown nuWood;
        private NumericUpDown nuRock;
        private NumericUpDown nuIron;
        private NumericUpDown nuType;
        private CheckedListBox lbCity;

        public bDoKeyBuyResouce()
        {
            InitializeComponent();
        }

        public bDoKeyBuyResouce(string savePath)
            : base(savePath)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "bDoKeyBuyResouce";
            Text = "一键购买资源";
            TableLayoutPanel t = OneKeyUi.Grid(this, 360, 420);
            nuFood = OneKeyUi.Row(t, "粮食", OneKeyUi.Num(0, int.MaxValue, 0));
            nuWood = OneKeyUi.Row(t, "木材", OneKeyUi.Num(0, int.MaxValue, 0));
            nuRock = OneKeyUi.Row(t, "石料", OneKeyUi.Num(0, int.MaxValue, 0));
            nuIron = OneKeyUi.Row(t, "铁矿", OneKeyUi.Num(0, int.MaxValue, 0));
            nuType = OneKeyUi.Row(t, "购买类型", OneKeyUi.Num(0, 99, 0));
            nu1 = OneKeyUi.Row(t, "次数", OneKeyUi.Num(1, 9999, 1));
            lbCity = OneKeyUi.FillRow(t, "城池", OneKeyUi.CheckList("name"));
            Load += bDoKeyBuyResouce_Load;
            ResumeLayout(false);
        }

        public int foodCount { get { return (int)nuFood.Value; } }
        public int woodCount { get { return (int)nuWood.Value; } }
        public int rockCount { get { return (int)nuRock.Value; } }
        public int ironCount { get { return (int)nuIron.Value; } }
        public int getType { get { return (int)nuType.Value; } }

        public void LoadCity(List<rxcityi> citys)
        {
            lbCity.Items.Clear();
            foreach (rxcityi c in citys ?? new List<rxcityi>())
                lbCity.Items.Add(c);
        }

        /// <summary>
        /// 选中的城池
        /// </summary>
        public List<rxcityi> getList()
        {
            return OneKeyUi.Checked<rxcityi>(lbCity);
        }

        private void bDoKeyBuyResouce_Load(object sender, EventArgs e)
        {
            BuyResouceConfig last = OneKeyUi.Load<BuyResouceConfig>(this);
            if (last == null)
                return;
            OneKeyUi.SetNum(nuFood, last.food);
            OneKeyUi.SetNum(nuWood, last.wood);
            OneKeyUi.SetNum(nuRock, last.rock);
            OneKeyUi.SetNum(nuIron, last.iron);
            OneKeyUi.SetNum(nuType, last.type);
            OneKeyUi.SetNum(nu1, last.loop);
            OneKeyUi.CheckIds<rxcityi>(lbCity, last.citys, c => c.cid);
        }

        protected override bool BeforeOK()
        {
            if (lbCity.CheckedItems.Count == 0)
            {
                WarinText = "请选择城池";
                return false;
            }
            return true;
        }

        protected override void RealOK()
        {
            BuyResouceConfig c = new BuyResouceConfig();
            c.citys = OneKeyUi.CheckedIds<rxcityi>(lbCity, n => n.cid);
            c.food = foodCount;
            c.wood = woodCount;
            c.rock = rockCount;
            c.iron = ironCount;
            c.type = getType;
            c.loop = (int)nu1.Value;
            OneKeyUi.Save(this, c);
        }
    }
}
