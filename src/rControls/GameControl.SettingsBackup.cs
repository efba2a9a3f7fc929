/*
 * Supplies small key-selector, predicate and parsing helpers used to filter, sort and group
 * armour, goods, troops, wild targets, heroes, buildings and research items, plus two worker
 * routines that back up and restore the settings files. The upload routine collects the top-level
 * ".config" files in gamePath, zips them into gamePath + CONFIG_FOLDER_PATH, then sends that zip
 * through Command.remoting. The download routine fetches the settings from the remote service and,
 * only on success, reloads them with gameConfigLoad. Both routines disable their toolbar button
 * through Invoke on the UI thread while running and re-enable it in finally, so the button is
 * restored on every exit path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        /// <summary>
        /// Sort or group keys for armour; the same fields (combine_level, evalue, part, tieid) are
        /// exposed under several names.
        /// </summary>
        int armorOrder1(rObjects.Armor n) => n.combine_level;
        /// <summary>
        /// Keeps any string other than the empty string, so null passes this test.
        /// </summary>
        bool firstChoice7(string n) => n != "";
        int armorOrder2(rObjects.Armor n) => n.evalue;
        int armorOrder3(rObjects.Armor n) => n.combine_level;
        int armorPart1(rObjects.Armor n) => n.part;
        int armorTieid(rObjects.Armor n) => n.tieid;
        int armorOrder4(rObjects.Armor n) => n.evalue;
        int armorPart2(rObjects.Armor n) => n.part;
        int armorOrder5(rObjects.Armor n) => n.evalue;
        int armorOrder6(rObjects.Armor n) => n.combine_level;
        int armorOrder7(rObjects.Armor n) => n.evalue;
        int armorOrder8(rObjects.Armor n) => n.combine_level;
        int armorOrder9(rObjects.Armor n) => n.evalue;
        int armorOrder10(rObjects.Armor n) => n.combine_level;
        bool fourthChoice7(string n) => n != "";
        /// <summary>
        /// TryParse sets value to 0 when parsing fails, so "12" gives 12, while "abc", "" or null
        /// give 0 instead of throwing.
        /// </summary>
        int parseNum(string n)
        {
            int value = 0;
            int.TryParse(n, out value);
            return value;
        }
        string message7(int n) => n.ToString();
        bool notEmptyChoice7(string n) => n != "";
        int vipRefreshChoice1(rObjects.goods n) => n.gid;
        int vipRefreshChoice2(rObjects.goods n) => n.gid;
        /// <summary>
        /// Builds a query fragment from the raw value without encoding, e.g. "5" gives "szb=5".
        /// </summary>
        string vipRefreshUrl(string szb) => "szb=" + szb;
        string vipRefreshUrl2(string szb) => "szb=" + szb;
        /// <summary>
        /// Keeps only goods with a positive count, so zero or negative counts are dropped.
        /// </summary>
        bool vipRefreshChoice3(rObjects.goods n) => n.count > 0;
        bool vipRefreshChoice4(rObjects.goods n) => n.count > 0;
        /// <summary>
        /// Expects a string: another type throws InvalidCastException and null throws
        /// NullReferenceException. Empty pieces are removed, so "12:34::" gives ["12","34"].
        /// </summary>
        List<string> vipRefreshwilds(object n)
        {
            string[] wilds = ((string)n).Split(':');

            return wilds.Where(m => (string)m != "").ToList();
        }
        bool vipRefreshChoice5(List<string> n) => n.Count > 0;

        // 工具栏“上传配置”“下载配置”：在线程池里执行，按钮在执行期间不可用
        private void tsbtnUpConfigZip_Click(object sender, EventArgs e)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(upConfigZip);
        }

        private void tsbtnDowmConfigZip_Click(object sender, EventArgs e)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(downConfigZip);
        }

        //备份绑定配置文件
        void upConfigZip(object x)
        {
            var sn = "上传配置包:";
            var content = "";
            try
            {
                // When the control is already disposed the method returns at once; finally checks
                // IsDisposed again, so Invoke is never called on a disposed control.
                if (!IsDisposed)
                {
                    Invoke(new Action<string, bool>(SetButtonState), "tsbtnUpConfigZip", false);
                }
                else
                    return;
                // Directory.GetFiles without a search option lists only the top folder, and the
                // EndsWith test is case-sensitive, so ".CONFIG" files are not included.
                var files = Directory.GetFiles(gamePath);
                var flist = files.ToList().Where(n => n.EndsWith(".config")).ToList();
                // ZipFile reports its outcome through the return value and content; when it fails,
                // content is replaced by a fixed error text.
                if (rLibrary.Zip.ZipFile(gamePath, PublicClass.CONFIG_FOLDER_PATH, flist, "card", out content))
                {
                    var remoto = new Command.remoting();
                    var islogin = false;
                    // With loginmodel 1 the account passport and password are also passed to cfup;
                    // any other value uses the shorter overload. Both upload the zip built above.
                    if (PublicClass.loginmodel == 1)
                    {
                        if (remoto.cfup(out content, machineMark, passport, PublicClass.passport, PublicClass.password, gamePath + PublicClass.CONFIG_FOLDER_PATH))
                        {
                            // Success text is trimmed before display; error text is shown as
                            // returned.
                            threadShow(Command.MessageType.Success, sn + content.Trim());
                        }
                        else
                        {
                            threadShow(Command.MessageType.Error, sn + content);
                        }
                    }
                    else
                    {
                        if (remoto.cfup(out content, machineMark, passport, gamePath + PublicClass.CONFIG_FOLDER_PATH))
                        {
                            threadShow(Command.MessageType.Success, sn + content.Trim());
                        }
                        else
                        {
                            threadShow(Command.MessageType.Error, sn + content);
                        }
                    }

                }
                else
                {
                    content = "压缩文件包时发生错误!";
                    threadShow(Command.MessageType.Error, sn + content);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported to the user and not rethrown, so the thread ends
                // normally.
                threadShow(Command.MessageType.Error, sn + ex.Message);
            }
            finally
            {
                if (!IsDisposed)
                {
                    Invoke(new Action<string, bool>(SetButtonState), "tsbtnUpConfigZip", true);
                }
            }
        }
        // 加载配置文件
        void downConfigZip(object x)
        {
            var sn = "下载配置包:";
            var content = "";
            try
            {
                if (!IsDisposed)
                {
                    Invoke(new Action<string, bool>(SetButtonState), "tsbtnDowmConfigZip", false);
                }
                else
                    return;
                // gameConfigLoad runs only after a successful fetch, so a failed download leaves
                // the loaded settings unchanged.
                if (loadConfigFromRemoto(sn, out content))
                {
                    threadShow(Command.MessageType.Success, sn + content);
                    //配置加载
                    gameConfigLoad();
                }
                else
                {
                    threadShow(Command.MessageType.Error, sn + content);
                }
            }
            catch (Exception ex)
            {
                threadShow(Command.MessageType.Error, sn + "发生错误:" + ex.Message);
            }
            finally
            {
                if (!IsDisposed)
                {
                    Invoke(new Action<string, bool>(SetButtonState), "tsbtnDowmConfigZip", true);
                }
            }

        }
        /// <summary>
        /// Same test as the filter used when collecting files to zip.
        /// </summary>
        bool configFileChoice(string n) => n.EndsWith(".config");
        /// <summary>
        /// Keeps heroes whose extName differs from the current username.
        /// </summary>
        bool toJmjc(DraneTro.rObjects.rxHero1 n)
        {
            return n.extName != this.username;
        }
        string heroExtName(rObjects.rxHero1 n) => n.extName;
        bool vipjmjc1(int n) => n > 0;
        bool vipjmjc2(int n) => n > 0;
        bool vipjmjc3(int n) => n > 0;
        /// <summary>
        /// Unlike parseNum, Convert.ToInt32 throws FormatException on non-numeric text; null gives
        /// 0.
        /// </summary>
        int cityIdParse(string n) => Convert.ToInt32(n);
        int cityIdOf(rxcityi n) => n.cid;

        /// <summary>
        /// autoWild 1 always allows wild targets, and 2 allows them only while taskWilds has
        /// entries. E.g. autoWild 2 with an empty taskWilds rejects the troop. The troop must also
        /// be enabled, type 4, have a hero id, and that hero must not be in busyHeros.
        /// </summary>
        bool cityselect41(rConfigs.ConfigTroopStart.TroopDetail n)
        {
            var wildAllowed = n.autoWild == 1 || (n.autoWild == 2 && taskWilds.Count > 0);
            return wildAllowed && n.Enabled && n.hid > 0 && n.type == 4 && !busyHeros.Contains(n.hid);
        }

        bool cityselect5(rConfigs.ConfigTroopStart.TroopDetail n)
        {
            return n.jmjincan && n.hid > 0;
        }

        /// <summary>
        /// Every troop needs a city, must be enabled and must have a hero that is not busy. At VIP
        /// level that is enough; otherwise only troops with autoWild 0 and AutoHuiliang off pass.
        /// </summary>
        bool troopSelect1(rConfigs.ConfigTroopStart.TroopDetail m)
        {
            if (m.cid <= 0 || !m.Enabled || busyHeros.Contains(m.hid))
                return false;
            if (isVipLevel)
                return true;
            return m.autoWild == 0 && !m.AutoHuiliang;
        }

        int troopCid(rConfigs.ConfigTroopStart.TroopDetail n) => n.cid;

        bool cityselect51(rConfigs.ConfigTroopStart.TroopDetail n)
        {
            return n.hid > 0 && n.Enabled;
        }

        bool cityselect6(rObjects.ItemHero n) => n.state == 5;

        bool cityselect7(string n) => n != "";
        /// <summary>
        /// Maps "-1" to the empty string so that the non-empty filters drop it: ["3","-1"] ends as
        /// ["3"].
        /// </summary>
        string cityselect7x(string n) => n == "-1" ? "" : n;
        bool cityselect71(string n) => n != "";
        string cityselect71r(string n) => n == "-1" ? "" : n;

        /// <summary>
        /// These take object and cast to rxsWild, so any other element type throws
        /// InvalidCastException. Type 0 is kept on its own; non-zero types must also have an
        /// ownnercid above 0.
        /// </summary>
        bool cityselect8(object x) => ((rObjects.rxsWild)x).type == 0;
        int cityselect81(object n) => ((rObjects.rxsWild)n).wid;
        bool cityselect82(object n) => ((rObjects.rxsWild)n).type == 0;

        bool cityselect10(object x) => ((rObjects.rxsWild)x).type != 0 && ((rObjects.rxsWild)x).ownnercid > 0;
        int cityselect101(object n) => ((rObjects.rxsWild)n).level;
        /// <summary>
        /// Result is text so it can pass through the string filters below.
        /// </summary>
        string cityselect102(object n) => AP.wid2cid(((rObjects.rxsWild)n).wid).ToString();
        int cityselect103(object n) => ((rObjects.rxsWild)n).level;
        string cityselect104(object n) => AP.wid2cid(((rObjects.rxsWild)n).wid).ToString();
        bool cityselect105(string n) => n != "";
        string cityselect106(string n) => n == "-1" ? "" : n;
        bool cityselect107(object n) => ((rObjects.rxsWild)n).type == 0;
        int cityselect108(object n) => ((rObjects.rxsWild)n).wid;
        bool cityselect81x(object n) => ((rObjects.rxsWild)n).type == 0;
        bool cityselect82x(object x) => ((rObjects.rxsWild)x).type != 0 && ((rObjects.rxsWild)x).ownnercid > 0;
        string messageBoxShow(rObjects.CityInfo n) => n.username;
        int cityselect8910(string n) => System.Convert.ToInt32(n);
        int cityselect8911(string n) => System.Convert.ToInt32(n);

        int cityselect8611(string n) => System.Convert.ToInt32(n);

        /// <summary>
        /// Research is ordered by priority and destlevel; the IsComplete filters drop finished
        /// items.
        /// </summary>
        int cityselect86111(rConfigs.ConfigTechnology.ItemTechnology n) => n.priority;
        int cityselect86112(rConfigs.ConfigTechnology.ItemTechnology n) => n.destlevel;

        bool cityselect861111(rConfigs.ConfigTechnology.ItemTechnology n) => !n.IsComplete;

        bool cityselect861124(rConfigs.ConfigBuild.ItemBuild n) => !n.IsComplete;

        bool cityselect861125(rConfigs.ConfigBuild.ItemBuild1 n) => !n.IsComplete;

        /// <summary>
        /// City-id keys paired with the grouping-key selectors, so build items can be grouped per
        /// city and read back by group key.
        /// </summary>
        int cityselect8611251(rConfigs.ConfigBuild.ItemBuild n) => n.cid;
        int cityselect8611252(IGrouping<int, rConfigs.ConfigBuild.ItemBuild> n) => n.Key;
        int cityselect8611253(rConfigs.ConfigBuild.ItemBuild1 n) => n.cid;
        int cityselect8611254(IGrouping<int, rConfigs.ConfigBuild.ItemBuild1> n) => n.Key;

        /// <summary>
        /// Keeps buildings whose state is anything other than 0.
        /// </summary>
        bool cityselect8611255(rObjects.rxBuild n1) => !(n1.state == 0);
        int cityselect8611256(rConfigs.ConfigBuild.ItemBuild n) => n.priority;
    }

}
