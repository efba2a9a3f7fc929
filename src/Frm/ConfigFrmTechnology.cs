/*
 * Settings of the 自动科技 task (ConfigTechnology): whether research is sped up, and the
 * technologies to research with their target level and priority.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class ConfigFrmTechnology : aConfigDialog
    {
        private ConfigTechnology CTS;
        private ConfigFields fields;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private CheckBox autofast;
        private ComboBox techid, priority;
        private NumericUpDown destlevel;
        private ListObjectBox TechnologyList;

        public ConfigFrmTechnology()
        {
            InitializeComponent();
            _at = AutoType.自动科技;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigTechnology.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigTechnology(LastCommandStr) : new ConfigTechnology();
            autofast.Checked = CTS.autofast;
            TechnologyList.RemoveAll();
            TechnologyList.BindObjects = ListObjectBox.CreateList(CTS.TechnologyList);
        }

        protected override string SaveParameterString()
        {
            CTS.autofast = autofast.Checked;
            CTS.TechnologyList = TechnologyList.BindObjects.ToArray().Select(n => n as ConfigTechnology.ItemTechnology).ToList();
            return CTS.ToJsonString();
        }

        /// <summary>
        /// Adds the chosen technology, replacing an entry for the same one.
        /// </summary>
        private void addItem(object sender, EventArgs e)
        {
            if (techid.SelectedItem == null)
            {
                MessageBox.Show("请选择科技");
                return;
            }
            aTechnology t = (aTechnology)techid.SelectedItem;
            ConfigTechnology.ItemTechnology item = new ConfigTechnology.ItemTechnology { techid = (int)t, techname = t.ToString(), destlevel = (int)destlevel.Value, priority = priority.SelectedIndex };
            foreach (ConfigTechnology.ItemTechnology old in TechnologyList.BindObjects.ToArray().Select(n => n as ConfigTechnology.ItemTechnology).Where(n => n.techid == item.techid).ToList())
                TechnologyList.RemoveObject(old);
            TechnologyList.AddObject(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fields = new ConfigFields();
            this.SuspendLayout();
            this.autofast = fields.Check("autofast", "自动加速");
            this.techid = fields.Row("techid", "科技", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            this.techid.Items.AddRange(Enum.GetValues(typeof(aTechnology)).Cast<object>().ToArray());
            this.destlevel = fields.Number("destlevel", "目标等级", 1, 100);
            this.priority = fields.Choice("priority", "优先级", Enum.GetNames(typeof(aPriority)));
            this.priority.SelectedIndex = 1;
            this.TechnologyList = fields.List("TechnologyList", components, new EventHandler(this.addItem));
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 360);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 600;
            this.Name = "ConfigFrmTechnology";
            this.Text = "自动科技";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}
