/*
 * Upgrades each listed armor in turn through the string-and-sid overload, joining successful
 * replies with semicolons and passing either that summary or the first failure text to
 * ThreadFunction. The button is disabled before the loop and re-enabled in finally, whatever the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DraneTro.rObjects;
using DraneTro.rConfigs;

namespace DraneTro.Frm
{
    /// <summary>
    /// 快捷操作窗体
    /// </summary>
    partial class ConfigFrmQiangHua : aConfigDialog
    {
        #region 装备操作
        /// <summary>
        /// 装备操作
        /// </summary>
        private void armorOpration(List<Armor> qhArmorList) 
        {
            // A null list returns before the button is disabled, so nothing needs re-enabling.
            if (qhArmorList == null) return;
            try
            {
                if (this.IsDisposed) return;
                // Invoke runs SetButtonState on the form's UI thread.
                this.Invoke(new Action<string, bool>(SetButtonState), "OK", false);

                string result = "";
                string tmpResult = "";
                foreach (Armor armor in qhArmorList)
                {
                    // The sid fills the {0} placeholder, and the reply comes back in tmpResult.
                    if (this.armorOpration("change_armor_level&sid={0}", out tmpResult, armor.sid))
                    {
                        result += tmpResult + ";";
                    }
                    else
                    {
                        // The first failure ends the loop and earlier replies are dropped, but
                        // finally still re-enables the button.
                        ThreadFunction(tmpResult);
                        return;
                    }
                }
                ThreadFunction("操作完成：" + result);
            }
            catch (Exception ex)
            {
                ThreadFunction(ex.Message);
            }
            finally
            {
                // A disposed form is skipped, since Invoke needs a live window.
                if (!this.IsDisposed)
                {
                    this.Invoke(new Action<string, bool>(SetButtonState), "OK", true);
                }
            }
            return;
        }
        #endregion
    }
}
