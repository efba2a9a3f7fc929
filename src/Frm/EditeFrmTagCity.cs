/*
 * Editor of a troop's target filter (TroopDetail.wildTypeStr): how often and how far the wild
 * targets are searched, how many, which levels and kinds, and which owners or city kinds count.
 * AutowildFilter is the filter itself; it reads and writes the text kept in the troop, and -1 in
 * scanSec, scanR or scanCount means the value of the 自动出征 settings is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro.Frm
{
    internal class EditeFrmTagCity : aDialog
    {
        internal class AutowildFilter
        {
            public int scanSec = -1;
            public int scanR = -1;
            public int scanCount = -1;
            public int levelStart = 1;
            public int levelEnd = 10;
            public string wildTypeStr = "";
            public int userType;
            public string userNames = "";
            public string cityTypeStr = "";

            public AutowildFilter()
            {
            }

            /// <summary>
            /// Blank or unreadable text gives the defaults.
            /// </summary>
            public AutowildFilter(string filterStr)
            {
                try
                {
                    object[] v = (object[])Serial.JsonDeserialize(filterStr);
                    scanSec = Convert.ToInt32(v[0]);
                    scanR = Convert.ToInt32(v[1]);
                    scanCount = Convert.ToInt32(v[2]);
                    levelStart = Convert.ToInt32(v[3]);
                    levelEnd = Convert.ToInt32(v[4]);
                    wildTypeStr = (string)v[5];
                    userType = Convert.ToInt32(v[6]);
                    userNames = (string)v[7];
                    cityTypeStr = (string)v[8];
                }
                catch
                {
                }
            }

            public override string ToString()
            {
                return Serial.JsonSerialize(new object[] { scanSec, scanR, scanCount, levelStart, levelEnd, wildTypeStr, userType, userNames, cityTypeStr });
            }
        }

        private ConfigFields fields;
        private NumericUpDown nuScanSec, nuScanR, nuScanCount, nuLevelStart, nuLevelEnd, nuUserType;
        private TextBox tbWildType, tbUserNames, tbCityType;

        public EditeFrmTagCity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 筛选条件的文本
        /// </summary>
        public string FilterString
        {
            get
            {
                AutowildFilter f = new AutowildFilter();
                f.scanSec = (int)nuScanSec.Value;
                f.scanR = (int)nuScanR.Value;
                f.scanCount = (int)nuScanCount.Value;
                f.levelStart = (int)nuLevelStart.Value;
                f.levelEnd = (int)nuLevelEnd.Value;
                f.wildTypeStr = tbWildType.Text.Trim();
                f.userType = (int)nuUserType.Value;
                f.userNames = tbUserNames.Text.Trim();
                f.cityTypeStr = tbCityType.Text.Trim();
                return f.ToString();
            }
            set
            {
                AutowildFilter f = new AutowildFilter(value);
                ConfigFields.SetValue(nuScanSec, f.scanSec);
                ConfigFields.SetValue(nuScanR, f.scanR);
                ConfigFields.SetValue(nuScanCount, f.scanCount);
                ConfigFields.SetValue(nuLevelStart, f.levelStart);
                ConfigFields.SetValue(nuLevelEnd, f.levelEnd);
                tbWildType.Text = f.wildTypeStr;
                ConfigFields.SetValue(nuUserType, f.userType);
                tbUserNames.Text = f.userNames;
                tbCityType.Text = f.cityTypeStr;
            }
        }

        private void InitializeComponent()
        {
            this.fields = new ConfigFields();
            this.SuspendLayout();
            this.nuScanSec = fields.Number("scanSec", "搜索间隔(秒,-1默认)", -1, 86400);
            this.nuScanR = fields.Number("scanR", "搜索半径(-1默认)", -1, 100);
            this.nuScanCount = fields.Number("scanCount", "目标数(-1默认)", -1, 100);
            this.nuLevelStart = fields.Number("levelStart", "起始等级", 0, 100);
            this.nuLevelEnd = fields.Number("levelEnd", "结束等级", 0, 100);
            this.tbWildType = fields.Input("wildTypeStr", "野地类型");
            this.nuUserType = fields.Number("userType", "玩家类型", 0, 100);
            this.tbUserNames = fields.Input("userNames", "玩家名");
            this.tbCityType = fields.Input("cityTypeStr", "城池类型");
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 330);
            this.Controls.Add(this.fields);
            this.Controls.SetChildIndex(this.fields, 0);
            this.Name = "EditeFrmTagCity";
            this.Text = "目标筛选";
            this.ResumeLayout(false);
            this.FilterString = "";
        }
    }
}
