/*
 * Downloads the player's configuration package and unpacks it into the game folder, lists selected
 * heroes, opens help pages in a browser, and keeps the timed-task table and its add menu in step.
 * The hero listing runs on a thread-pool worker and hands its text and the button state back to
 * the UI thread with Invoke. CreatedTable builds navTable and binds it to dgvNav. createEnum then
 * reads navTable through IsExistNavTable, so a timer that already has a row is not offered again
 * in cmsNavEdit.
 */
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rLibrary;
using DraneTro.rObjects;
using SharpPcap;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// Gets the package bytes from remoting.cfdown, writes them to update.zip in gamePath and
        /// extracts them there; err carries a message on success as well as on failure.
        /// </summary>
        private bool loadConfigFromRemoto(string caption, out string err)
        {
            const string update = "update.zip";

            err = "";
            var remoting = new remoting();
            byte[] bytes = null;
            bool canSelect = false;
            string zipfile;

            // Login model 1 also sends the stored PublicClass passport and password; other models
            // send only machineMark and passport.
            if (PublicClass.loginmodel == 1)
            {
                if (remoting.cfdown(
                        out bytes,
                        out err,
                        machineMark,
                        PublicClass.passport,
                        PublicClass.password,
                        passport)) canSelect = true;
            }
            else
            {
                if (!remoting.cfdown(out bytes, out err, machineMark, passport)) return false;

                canSelect = true;
            }

            // In the model 1 branch a failed download leaves canSelect false, so only a successful
            // download gets past this point.
            if (!canSelect) return false;

            // This check runs after the download, so its message replaces any text cfdown left in
            // err.
            if (gamePath == "")
            {
                err = "没有指定游戏目录或目录不存在";
                return false;
            }

            // File.Create truncates an existing update.zip, so each call replaces the previous
            // package file.
            zipfile = gamePath + @"\" + update;

            // 创建文件并把 byte 数组写入文件
            using (var fs = File.Create(zipfile))
            {
                fs.Write(bytes, 0, bytes.Length);
            }

            // Whatever message Zip.UnZipFile wrote into err is replaced by a fixed one. The zip
            // file stays in the game folder whether or not extraction succeeds.
            if (!Zip.UnZipFile(zipfile, gamePath, "card", out err))
            {
                err = "解压配置文件失败";
                return false;
            }

            err = "自动服务器连接成功";
            return true;
        }

        /// <summary>
        /// Shows the help dialog modally; the using block disposes it once it closes, and any
        /// exception is shown in a message box.
        /// </summary>
        private void linkLabel1_Click(object sender, EventArgs e)
        {
            try
            {
                using (var frm = new aDialogHelp())
                {
                    frm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// linkLabel8, linkLabel7 and linkgou3 open the same page and linkLabel6 opens another; all
        /// use aDialogHelp to get the default browser and launch it.
        /// </summary>
        private void linkLabel8_Click(object sender, EventArgs e)
        {
            try
            {
                var defbrowser = aDialogHelp.getDefwebBrowserStr();

                aDialogHelp.OpenURL(defbrowser, "http://m.7k7k.com/view/121.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void linkLabel7_Click(object sender, EventArgs e)
        {
            try
            {
                var defbrowser = aDialogHelp.getDefwebBrowserStr();

                aDialogHelp.OpenURL(defbrowser, "http://m.7k7k.com/view/121.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void linkLabel6_Click(object sender, EventArgs e)
        {
            try
            {
                var defbrowser = aDialogHelp.getDefwebBrowserStr();

                aDialogHelp.OpenURL(defbrowser, "http://m.7k7k.com/view/123.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void linkgou3_Click(object sender, EventArgs e)
        {
            try
            {
                var defbrowser = aDialogHelp.getDefwebBrowserStr();

                aDialogHelp.OpenURL(defbrowser, "http://m.7k7k.com/view/121.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the support page whose address is held in BasePub.kefuUrl.
        /// </summary>
        private void linkLabel2_Click(object sender, EventArgs e)
        {
            try
            {
                var defbrowser = aDialogHelp.getDefwebBrowserStr();

                aDialogHelp.OpenURL(defbrowser, BasePub.kefuUrl);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Works only when online and checkVIP passes. The button stays disabled until the worker
        /// re-enables it, so a second query cannot be queued while one is running.
        /// </summary>
        private void button53_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;

            if (checkVIP())
            {
                button53.Enabled = false;
                ThreadPool.QueueUserWorkItem(threadGetMingJiangUserHeros);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and builds fixed-width text, one line per matching hero,
        /// then passes it to ShowContent on the UI thread.
        /// </summary>
        private void threadGetMingJiangUserHeros(object state)
        {
            const string head = "城市     名称    等级  国籍 坐标        官职     寝顿  移动加成     .\r\n";
            // The hero name is padded to 8 by PadRightEx and then left-aligned in a 10-wide
            // column. Loyalty and speed bonus are printed with a percent sign after them.
            const string format = "{0,-10}{1,-10}{2,-18}{3,-14}{4,-12}{5}%     {6}%      .\r\n";
            const string caption = "获取名将info出错,";

            try
            {
                var sb = new StringBuilder();

                sb.Append(head);

                List<rxHero1> heros;
                // A city is skipped when getCityInfo returns null or getJiejiaoHero fails.
                foreach (var city in getUserCities())
                {
                    var ci = getCityInfo(city.cid);
                    if (ci == null) continue;

                    if (!getJiejiaoHero(ci, out heros)) continue;

                    // Only heroes whose extName is in PublicClass.LowerVocations are listed. They
                    // are sorted by extName, so heroes with the same title appear together.
                    var orders = heros.Where(h => PublicClass.LowerVocations.Contains(h.extName)).OrderBy(h => h.extName);
                    foreach (var hero in orders)
                    {
                        sb.Append(string.Format(format,
                            PublicClass.PadRightEx(hero.hname, 8, ' '),
                            hero.level,
                            hero.king,
                            AP.GetCityPos(hero.cid),
                            hero.extName,
                            hero.loyalty,
                            hero.speed_add_on));
                    }

                    // The loop stops after the first city whose hero list was obtained, so later
                    // cities are not queried.
                    break;
                }

                // Invoke on a disposed control throws, so the text is delivered only while the
                // control still exists.
                if (!IsDisposed) Invoke(new Action<string>(ShowContent), sb.ToString());
            }
            catch (Exception ex)
            {
                threadShow(MessageType.Error, caption + ex.Message);
            }
            finally
            {
                // This runs in finally, so the button is enabled again even after an exception.
                if (!IsDisposed) Invoke(new Action<string, bool>(SetButtonState), "button53", true);
            }
        }

        private void btnQingBao_Click_1(object sender, EventArgs e)
        {
            try
            {
                aDialogHelp.OpenURL(aDialogHelp.getDefwebBrowserStr(), "http://bbs.cz.com/thread-8229200-1-1.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Replaces navTable with a new empty table on every call. A delete-button column named
        /// Column1 is bound to its 删除 field.
        /// </summary>
        private DataTable CreatedTable()
        {
            string name;

            navTable = new DataTable();

            navTable.Columns.Add(XmlRootNav.NAV_AT_COL, typeof (int));

            navTable.Columns.Add("cmd", typeof (string));

            navTable.Columns.Add(XmlRootNav.NAV_ISCONTRL_COL, typeof (bool));

            navTable.Columns.Add(XmlRootNav.NAV_STATUS_COL, typeof (string));

            navTable.Columns.Add("删除", typeof (string));

            name = "Column1";

            var button = new DataGridViewDisableButtonColumn();
            button.Name = name;
            button.Width = 67;
            button.FillWeight = 62F;
            button.ReadOnly = true;
            button.DataPropertyName = "删除";
            button.HeaderText = "删除";
            button.ToolTipText = "删除此定时任务";

            // Removing the old Column1 first keeps repeated calls from adding a second button
            // column.
            if (dgvNav.Columns.Contains(name))
            {
                dgvNav.Columns.Remove(name);
            }

            dgvNav.Columns.Add(button);

            dgvNav.DataSource = navTable;

            return navTable;
        }

        /// <summary>
        /// First removes every menu item whose Tag is null or greater than zero. Items with a Tag
        /// of zero or less are kept, so Tag 0 stays and Tag 3 or no Tag is removed. It then inserts
        /// one item before tmsSeparator for each AutoType that is enabled for gt and has no row
        /// yet.
        /// </summary>
        private void createEnum(gameType gt)
        {
            int i;

            for (i = 0; i < cmsNavEdit.Items.Count; i++)
            {
                if (cmsNavEdit.Items[i].Tag != null && AP.INT(cmsNavEdit.Items[i].Tag) <= 0) continue;

                cmsNavEdit.Items.RemoveAt(i);
                // After RemoveAt the next item moves down into index i, so i is stepped back to
                // avoid skipping it.
                i--;
            }

            int index;

            foreach (AutoType item in Enum.GetValues(typeof (AutoType)))
            {
                if (!PublicClass.EnabledType(item, gt) || IsExistNavTable(item)) continue;

                index = cmsNavEdit.Items.IndexOf(tmsSeparator);
                // If tmsSeparator is not in the menu, nothing is inserted.
                if (index < 0) continue;

                var tmi = new ToolStripMenuItem("增加定时器:" + item);
                // The Tag holds the enum's integer value, which is greater than zero for any item
                // the first loop should remove on the next rebuild.
                tmi.Tag = (int)item;

                cmsNavEdit.Items.Insert(index, tmi);
            }
        }

        /// <summary>
        /// Returns false before CreatedTable has built the table. Otherwise it scans the rows under
        /// a lock on navTable and compares each autotype value, via AP.INT, with the enum's
        /// integer.
        /// </summary>
        private bool IsExistNavTable(AutoType at)
        {
            if (navTable == null) return false;

            lock (navTable)
            {
                var at2 = (int)at;
                foreach (DataRow item in navTable.Rows)
                {
                    if (AP.INT(item[XmlRootNav.NAV_AT_COL]) == at2) return true;
                }
            }

            return false;
        }
    }
}
