/*
 * Base of the one-key dialogs: aDialogOneKey with the folder its settings live in. ConfigLoad
 * restores the ticks of the check boxes and the lines of the list boxes from
 * savePath\<form name>.config, and OK writes them back there before the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DraneTro.Frm
{
    internal class aDOneKey : aDialogOneKey
    {
        public aDOneKey()
        {
        }

        public aDOneKey(string savePath)
        {
            this.savePath = savePath;
        }

        /// <summary>
        /// 配置文件名（不含扩展名）
        /// </summary>
        protected virtual string getFormName()
        {
            return getFormName(this);
        }

        protected string getFormName(Form frm)
        {
            return frm.Name;
        }

        /// <summary>
        /// 载入上次保存的选择
        /// </summary>
        protected void ConfigLoad()
        {
            if (string.IsNullOrEmpty(savePath))
                return;
            configName = getFormName() + ".config";
            Dictionary<string, object> states = null;
            try
            {
                states = loadConfig() as Dictionary<string, object>;
            }
            catch
            {
            }
            if (states == null)
                return;
            foreach (Control c in allControls(this))
            {
                object v;
                if (c.Name == "" || !states.TryGetValue(c.Name, out v))
                    continue;
                if (c is CheckBox && v is bool)
                {
                    (c as CheckBox).Checked = (bool)v;
                }
                else if (c is ListBox && v is object[])
                {
                    ListBox lb = c as ListBox;
                    lb.Items.Clear();
                    foreach (object s in (object[])v)
                        lb.Items.Add(AP.STR(s));
                }
            }
        }

        /// <summary>
        /// 保存当前的选择
        /// </summary>
        protected void ConfigSave()
        {
            if (string.IsNullOrEmpty(savePath))
                return;
            configName = getFormName() + ".config";
            Dictionary<string, object> states = new Dictionary<string, object>();
            foreach (Control c in allControls(this))
            {
                if (c.Name == "" || states.ContainsKey(c.Name))
                    continue;
                if (c is CheckBox)
                    states.Add(c.Name, (c as CheckBox).Checked);
                else if (c is ListBox)
                    states.Add(c.Name, (c as ListBox).Items.Cast<object>().Select(n => AP.STR(n)).ToArray());
            }
            saveConfig((object)states);
        }

        protected override void RealOK()
        {
            try
            {
                ConfigSave();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private static IEnumerable<Control> allControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control cc in allControls(c))
                    yield return cc;
            }
        }
    }
}
