/*
 * Lets the player edit two lists of building-upgrade orders: single orders tied to one city,
 * building and map position, and batch orders that upgrade every building of a type in a city up
 * to a count. On load, a thread-pool task fetches the player's cities, then marshals back to the
 * UI thread to fill the city and building-type pickers; the two group boxes stay disabled until
 * that finishes. LoadParameterString fills the lists from the saved configuration into the shared
 * CTS object, and SaveParameterString writes the controls back into that same object. Single
 * orders, or the selected city's current buildings, can be written to and read from
 * GZip-compressed UTF-8 JSON files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rControls;
using System.Linq;
using DraneTro.Command;
using System.Threading;
using DraneTro.rObjects;
using System.Text;
using System.Web.Script.Serialization;

namespace DraneTro.Frm
{
    /// <summary>
    /// Configuration dialog with two panels: groupBox4 holds the batch orders (bui1*, bui1LoTag)
    /// and groupBox7 holds the single orders (bui*, buiLoTag), with buiLobuild listing the
    /// buildings the selected city has now.
    /// </summary>
    class ConfigFrmBuild : aConfigDialog
    {
        public ConfigFrmBuild()
        {
            InitializeComponent();
            _at = AutoType.自动建设;
            title = "建筑";
            exd = "build";
        }



        /// <summary>
        /// PosationLoad comes first, then both priority combos default to index 1, the middle of
        /// their three entries.
        /// </summary>
        private void ConfigFrmBuild_Load(object sender, EventArgs e)
        {
            PosationLoad();

            buiCbLevel.SelectedIndex = 1;
            bui1CbLevel.SelectedIndex = 1;


            // City loading runs on the thread pool so the dialog can show before GetUserCitys
            // returns; UpdateUI marshals every control change back through Invoke.
            ThreadPool.QueueUserWorkItem(UpdateUI);

        }
        /// <summary>
        /// Runs on a worker thread: it disables both panels, fetches the cities, binds the pickers
        /// and re-enables the panels in finally, so they come back on even if loading fails.
        /// </summary>
        private void UpdateUI(object x)
        {
            List<rxcityi> mycitys = null;
            try
            {
                // Stops early if the form was closed before the work item ran, because Invoke on a
                // disposed form throws.
                if (IsDisposed)
                    return;
                Invoke(new Action<string, bool>(SetButtonState), "groupBox4", false);
                mycitys = GetUserCitys();
                // Kept so the menu command that drops orders for cities no longer held can check
                // cids later; it stays null until this line runs.
                myCitys = mycitys;
                if (!IsDisposed) Invoke(new Action<List<rxcityi>>(update_rx), mycitys);
            }
            catch (Exception ex)
            {
                // Failures go to ThreadFunction as a message and never reach the thread pool.
                ThreadFunction(ex.Message);
            }
            finally
            {
                if (!IsDisposed)Invoke(new Action<string, bool>(SetButtonState), "groupBox4", true);
            }

        }
        /// <summary>
        /// Runs on the UI thread through Invoke. It binds building types before cities, so the type
        /// lists are filled by the time the city binding sets isCityIniOk.
        /// </summary>
        private void update_rx(List<rxcityi> mycitys)
        {
            BindMap(GetBulidDictionary());
            BindCitys(mycitys);

        }

        /// <summary>
        /// Only the name "groupBox4" is recognised, and it switches both group boxes together; any
        /// other name, null included, does nothing.
        /// </summary>
        private void SetButtonState(string btnName, bool enabledFlag)
        {
            if (btnName == null)
                return;
            if (btnName == "groupBox4")
            {
                groupBox4.Enabled = enabledFlag;
                groupBox7.Enabled = enabledFlag;
            }
        }

        /// <summary>
        /// Column names shared by GetCityDataTable and the ValueMember/DisplayMember settings in
        /// BindCitys; both sides must use the same strings.
        /// </summary>
        public static string myCid = "cid";
        public static string myCaptyion = "name";
        /// <summary>
        /// Builds a two-column table where cid is the value and posation is the text shown. The
        /// empty catch means a failure partway through returns the rows built so far instead of
        /// throwing.
        /// </summary>
        public static DataTable GetCityDataTable(List<rxcityi> cl)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add(new System.Data.DataColumn(myCid, typeof(System.Int32)));
            dt.Columns.Add(new System.Data.DataColumn(myCaptyion, typeof(System.String)));
            try
            {
                System.Data.DataRow dr;
                foreach (rxcityi item in cl)
                {
                    dr = dt.NewRow();
                    dr[myCid] = item.cid;
                    dr[myCaptyion] = item.posation;
                    dt.Rows.Add(dr);
                }
            }
            catch { }
            return dt;
        }
        /// <summary>
        /// Configuration object created in LoadParameterString and written again in
        /// SaveParameterString, so a load must come before a save.
        /// </summary>
        ConfigBuild CTS;
        /// <summary>
        /// City list from the last background load; null until UpdateUI has stored it.
        /// </summary>
        private List<rxcityi> myCitys;
        /// <summary>
        /// Each combo box gets its own table. Two controls bound to one DataTable in the same
        /// BindingContext would share a current row, so picking a city in one panel would change
        /// the other.
        /// </summary>
        private void BindCitys(List<rxcityi> cl)
        {
            try
            {
                System.Data.DataTable tbl;

                tbl = GetCityDataTable(cl);
                buiCbCity.DataSource = tbl;

                buiCbCity.ValueMember = myCid;
                buiCbCity.DisplayMember = myCaptyion;

                tbl = GetCityDataTable(cl);
                bui1CbCity.DataSource = tbl;
                bui1CbCity.ValueMember = myCid;
                bui1CbCity.DisplayMember = myCaptyion;
                // Set only after both combos are bound. Setting DataSource raises
                // SelectedValueChanged while the value column is not yet set, and
                // buiCbCity_SelectedValueChanged ignores those early events.
                isCityIniOk = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("装载城数据出错：" + ex.Message);
            }
        }

        #region BindMap
        /// <summary>
        /// The dictionary maps building id to name. Through a BindingSource each item is a
        /// KeyValuePair, which is why the members are "Key" and "Value"; SelectedValue is then the
        /// int id that the Add handlers check.
        /// </summary>
        private void BindMap(Dictionary<int, string> buildingNameMap)
        {
            
            try
            {
                System.Windows.Forms.BindingSource dbs = new BindingSource(buildingNameMap, null);
                buiLbbuildtype.DataSource = dbs;
                buiLbbuildtype.DisplayMember = "Value";
                buiLbbuildtype.ValueMember = "Key";

                // A second BindingSource keeps the two building lists' selections independent, for
                // the same reason each city combo gets its own table.
                dbs = new BindingSource(buildingNameMap, null);
                bui1Lbbuildtype.DataSource = dbs;
                bui1Lbbuildtype.DisplayMember = "Value";
                bui1Lbbuildtype.ValueMember = "Key";
            }
            catch (Exception ex)
            {
                MessageBox.Show("装载建筑数据出错：" + ex.Message);
            }
        }
        #endregion

        protected override void LoadParameterString(string CommandStr)
        {
            // Reads LastCommandStr, not the CommandStr argument. Any state other than 正常 from
            // ConfigBuild.OkFormat gives a default ConfigBuild, so a corrupt saved string shows
            // empty lists instead of failing.
            var badFormat = ConfigBuild.OkFormat(LastCommandStr) != FormatState.正常;
            if (badFormat)
                CTS = new ConfigBuild();
            else
                CTS = new ConfigBuild(LastCommandStr);
            buiCkAutoCut.Checked = CTS.isOneCut;
            bud1BtnAutoCut.Checked = CTS.isBatCut;
            checkBox1.Checked = CTS.autofast;
            // Each list is cleared before its new objects are bound, so orders from an earlier
            // load never stay behind.
            buiLoTag.RemoveAll();
            buiLoTag.BindObjects = ListObjectBox.CreateList(CTS.Onelist);
            ShowOneBuildCommandCount(buiLoTag.BindObjects.Count);
            bui1LoTag.RemoveAll();
            bui1LoTag.BindObjects = ListObjectBox.CreateList(CTS.Batlist);
            ShowBatBuildCommandCount(bui1LoTag.BindObjects.Count);
        }

        private void ShowOneBuildCommandCount(int count)
        {
            label3.Text = string.Format("共有{0}条指令", count);
        }
        private void ShowBatBuildCommandCount(int count)
        {
            label4.Text = string.Format("共有{0}条指令", count);
        }

        /// <summary>
        /// Copies the checkboxes and both lists back into CTS and returns its JSON. The "as" casts
        /// turn any object of the wrong item type into a null entry instead of throwing.
        /// </summary>
        protected override string SaveParameterString()
        {
            var result = "";
            CTS.isOneCut = buiCkAutoCut.Checked;
            CTS.isBatCut = bud1BtnAutoCut.Checked;
            CTS.autofast = checkBox1.Checked;
            CTS.Onelist = buiLoTag.BindObjects.ToArray().Select(n => n as ConfigBuild.ItemBuild).ToList();
            CTS.Batlist = bui1LoTag.BindObjects.ToArray().Select(n => n as ConfigBuild.ItemBuild1).ToList();
            result = CTS.ToJsonString();
            return result;
        }

        #region BeforeOK
        protected override bool BeforeOK()
        {
            return base.BeforeOK();
        }
        #endregion

        #region 配置单次建筑指令

        /// <summary>
        /// Gate for buiCbCity_SelectedValueChanged; see BindCitys.
        /// </summary>
        private bool isCityIniOk;
        /// <summary>
        /// Refills buiLobuild with the selected city's current buildings. The combo is disabled
        /// while this runs and enabled again in finally.
        /// </summary>
        private void buiCbCity_SelectedValueChanged(object sender, EventArgs e)
        {
            bool cok;
            if (!isCityIniOk)
                return;
            try
            {
                buiCbCity.Enabled = false;
                buiLobuild.RemoveAll();
                // The unboxing cast throws if SelectedValue is not an int; the catch below shows
                // that as a message.
                var cid = (int)buiCbCity.SelectedValue;
                var c = GetCity(cid);
                cok = (c != null);
                if (cok)
                {
                    // The city's Builds collection is read under its Synroot lock, so the loop can
                    // run while other code using that lock changes the list.
                    lock (c.Synroot)
                    {
                        foreach (var m1 in c.Builds)
                        {
                            var m = new ConfigBuild.ItemBuild();
                            m.bid = m1.bid;
                            m.x = m1.X;
                            m.y = m1.Y;
                            // The current level is copied into taglevel. These entries have no cid
                            // or cname set; they exist to fill the editor and to be exported.
                            m.taglevel = m1.level;
                            buiLobuild.AddObject(m);
                        }
                    }
                }
            }
            catch (Exception ez)
            {
                MessageBox.Show(ez.Message);
            }
            finally
            {
                buiCbCity.Enabled = true;
            }
        }

        /// <summary>
        /// Copies the clicked building's type and position into the editor. The target level and
        /// priority keep their current values.
        /// </summary>
        private void buiLobuild_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                var obj = buiLobuild.SelectObject;
                if (obj == null)
                    return;
                var m = obj as ConfigBuild.ItemBuild;
                // Setting SelectedValue to a bid that is not in the type list leaves no matching
                // item selected. An X or Y outside the spinners' 0–10 range throws, and the catch
                // reports it.
                buiLbbuildtype.SelectedValue = m.bid;
                buiNucX.Value = m.x;
                buiNucY.Value = m.y;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Keeps every single order whose cid differs from the selected city and rebinds that set.
        /// Entries that are not ItemBuild are dropped as well.
        /// </summary>
        private void buiBtnConfigDel_Click(object sender, EventArgs e)
        {
            try
            {
                // The "is int" test also rules out null and the DataRowView that can appear as the
                // value while binding is incomplete.
                bool cok = (buiCbCity.SelectedValue != null && buiCbCity.SelectedValue is int);
                if (!cok)
                {
                    MessageBox.Show("请选择一部城池");
                    return;
                }
                var cid = (int)buiCbCity.SelectedValue;
                var n = buiLoTag.BindObjects;
                ArrayList arraylist = new ArrayList();
                foreach (var xnx in n)
                {
                    var xn = xnx as ConfigBuild.ItemBuild;
                    if (xn == null)
                        continue;
                    if (cid == xn.cid)
                        continue;
                    arraylist.Add(xn);
                }
                buiLoTag.RemoveAll();
                buiLoTag.BindObjects = arraylist;
                ShowOneBuildCommandCount(buiLoTag.BindObjects.Count);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns true and sets savepath only when the user confirms. The start folder is the
        /// folder part of a non-empty path.
        /// </summary>
        bool getOpenPath(string path, ref string savepath)
        {
            bool rb = false;
            System.Windows.Forms.OpenFileDialog openFileDialog = new OpenFileDialog();
            if (path != "")
            {
                openFileDialog.InitialDirectory = Path.GetDirectoryName(path);
            }
            else
                openFileDialog.InitialDirectory = Environment.CurrentDirectory;
            openFileDialog.Title =
                string.Format("请选择{0}配置文件", title);
            openFileDialog.Filter =
                string.Format("{0}文件(*.{1})|*.{1}|所有文件|*.*",
                title, exd);
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                savepath = openFileDialog.FileName;
                rb = true;
            }

            return rb;
        }
        /// <summary>
        /// Same as the overload below with no caption, so the dialog's default title is used.
        /// </summary>
        bool getSavePath(string path, ref string savepath)
        {
            return getSavePath(path, "", ref savepath);


        }
        bool getSavePath(string path, string frmCaption, ref string savepath)
        {
            bool rb = false;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            if (frmCaption != "")
            {
                saveFileDialog.Title = frmCaption;
            }
            if (path != "")
            {
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(path);
            }
            else
                saveFileDialog.InitialDirectory = Environment.CurrentDirectory;
            // The default file name joins month, day, hour and minute with no padding or
            // separators, then adds the year and title after dots.
            saveFileDialog.FileName = string.Format(
            "{0}{1}{2}{3}.{4}.{5}", DateTime.Now.Month,
            DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Year, title);
            saveFileDialog.Filter =
                string.Format("{0}文件(*.{1})|*.{1}|所有文件|*.*",
                title, exd);
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                savepath = saveFileDialog.FileName;
                rb = true;
            }

            return rb;
        }
        /// <summary>
        /// Holds the path of the last successful export; the shown code only writes it.
        /// </summary>
        string saveFilePath;
        /// <summary>
        /// Exports the buildings listed in buiLobuild (the selected city's current buildings), not
        /// the queued orders, as GZip-compressed UTF-8 JSON.
        /// </summary>
        private void buiBtnImportOut_Click(object sender, EventArgs e)
        {

            bool cok;

            string f = "";
            // Cancelling the dialog ends here with nothing written.
            cok = !getSavePath(AP.buildpath, "请选择导出保存位置", ref f);
            if (cok)
                return;
            if (File.Exists(f))
                File.Delete(f);

            try
            {
                using (FileStream fileStream = new FileStream(f, FileMode.Create))
                {

                    var n = buiLobuild.BindObjects;
                    var str = Serial.JsonSerialize(n);
                    byte[] b = Encoding.UTF8.GetBytes(str);
                    using (var ms = new MemoryStream())
                    {
                        // The GZip stream is created with leaveOpen true and closed before
                        // ms.ToArray. Closing it writes the final compressed block and footer, so
                        // reading ms any earlier would give a truncated archive.
                        using (GZipStream compressed =
                          new GZipStream(ms, CompressionMode.Compress, true))
                        {
                            compressed.Write(b, 0, b.Length);
                        }
                        var outb = ms.ToArray();
                        fileStream.Write(outb, 0, outb.Length);
                        MessageBox.Show("城内建筑信息已导出成功!");
                    }


                }
                saveFilePath = f;
            }
            catch (Exception ez)
            {
                MessageBox.Show("发生错误：" + ez.Message);
            }
        }

        /// <summary>
        /// Replaces the selected city's single orders with those read from a file. The file's
        /// entries are bound to this city whichever city they came from.
        /// </summary>
        private void buiBtnImportIn_Click(object sender, EventArgs e)
        {
            string path = "";
            int cid = 0;
            string ucname = "";
            bool cok;


            cok = (buiCbCity.SelectedValue is int);
            if (!cok)
            {
                MessageBox.Show("请选择一部城池！");
                return;
            }
            cid = (int)buiCbCity.SelectedValue;
            ucname = myCitys.First(c => c.cid == cid).name;
            path = "";
            cok = !getOpenPath(AP.buildpath, ref path);
            if (cok)
                return;
            FileStream fs;
            try
            {
                fs = new FileStream(path, FileMode.Open);
            }
            catch (Exception ez)
            {
                MessageBox.Show("发生错误：" + ez.Message);
                return;
            }
            using (fs)
            {
                var len = fs.Length;
                var buff = new byte[len];
                fs.Position = 0;
                // The whole compressed file is read into one buffer with a single Read call sized
                // to the file length.
                fs.Read(buff, 0, buff.Length);

                cok = (buff != null);
                if (!cok)
                {
                    MessageBox.Show("没有数据呀。");
                    return;
                }
                using (MemoryStream outMs = new MemoryStream())
                {
                    try
                    {
                        using (System.IO.Compression.GZipStream Decompre
                               = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(buff)
                                   , System.IO.Compression.CompressionMode.Decompress, true))
                        {
                            byte[] bytes = new byte[4096];//4096应该就是1024*4的意思，就是缓冲区大小，
                            int num;
                            // Decompresses in 4096-byte chunks until Read returns 0, which marks
                            // the end of the GZip data.
                            while ((num = Decompre.Read(bytes, 0, bytes.Length)) != 0)
                            {
                                outMs.Write(bytes, 0, num);
                            }
                        }
                        var data = outMs.ToArray();
                        var s = Encoding.UTF8.GetString(data);
                        var ddd = Serial.JsonDeserialize(s);
                        // Only a top-level JSON array is accepted. Anything else adds no orders,
                        // and the success message below still appears.
                        cok = (ddd != null) && (ddd is object[]);

                        if (cok)
                        {
                            var dd = ddd as object[];
                            var read = new List<ConfigBuild.ItemBuild>();

                            foreach (var o in dd)
                            {
                                // Each element must be a dictionary with bid, x, y and taglevel
                                // keys; a missing key or a non-dictionary throws and lands in the
                                // parse-failure message. Priority is not read, so it keeps
                                // ItemBuild's starting value.
                                var dd2 = o as Dictionary<string, object>;
                                var cc = new ConfigBuild.ItemBuild();
                                cc.bid = AP.INT(dd2["bid"]);
                                cc.x = AP.INT(dd2["x"]);
                                cc.y = AP.INT(dd2["y"]);
                                cc.taglevel = AP.INT(dd2["taglevel"]);
                                cc.cid = cid;
                                cc.cname = ucname;
                                read.Add(cc);
                            }
                            // Only a file read in full clears this city's existing orders, so an
                            // import replaces them instead of adding to them.
                            buiBtnConfigDel.PerformClick();
                            foreach (var cc in read)
                            {
                                buiLoTag.AddObject(cc);
                            }
                        }
                        ShowOneBuildCommandCount(buiLoTag.BindObjects.Count);
                        MessageBox.Show("指令已成功导入！");
                    }
                    catch (Exception ezz)
                    {
                        MessageBox.Show("解析失败：" + ezz.Message);
                    }
                }

            }
        }

        /// <summary>
        /// Adds a single order from the editor, replacing any earlier order for the same spot, then
        /// moves the building list to its next entry so orders can be entered one after another.
        /// </summary>
        private void buiBtnAdd_Click(object sender, EventArgs e)
        {
            try
            {

                bool cok;
                cok = (buiCbCity.SelectedValue is int);
                if (!cok)
                {
                    MessageBox.Show("请选择一部城池！");
                    return;
                }
                cok = (buiLbbuildtype.SelectedValue is int);
                if (!cok)
                {
                    MessageBox.Show("请选择建筑");
                    return;
                }

                var m = new ConfigBuild.ItemBuild();
                m.cid = (int)buiCbCity.SelectedValue;
                // Priority is the combo index 0–2, so the first entry means 0.
                m.priority = buiCbLevel.SelectedIndex;
                m.taglevel = (int)buiNucLevel.Value;
                m.x = (int)buiNucX.Value;
                m.y = (int)buiNucY.Value;
                m.bid = (int)buiLbbuildtype.SelectedValue;
                m.cname = myCitys.First(c => c.cid == m.cid).name;
                // An existing order is a duplicate when it has the same city and x,y and its bid
                // falls on the same side of 4. For example, a new bid 7 at (2,3) replaces an old
                // bid 9 at (2,3) in that city but not an old bid 3 there.
                var n = buiLoTag.BindObjects.ToArray().Select(n1 => n1 as ConfigBuild.ItemBuild).Where(n1 => n1.cid == m.cid && (n1.bid > 4) == (m.bid > 4) && n1.x == m.x && n1.y == m.y).ToList();
                cok = n.Count > 0;
                if (cok)
                {
                    foreach (var n2 in n)
                    {
                        buiLoTag.RemoveObject(n2);
                    }
                }
                buiLoTag.AddObject(m);
                ShowOneBuildCommandCount(buiLoTag.BindObjects.Count);
                // Advances only when an item is selected and is not the last one. With 5 items,
                // index 3 moves to 4, while index 4 stays put.
                cok = !(buiLobuild.SelectedIndex < 0 || (buiLobuild.SelectedIndex + 1 >= buiLobuild.Items.Count));
                if(cok)
                buiLobuild.SelectedIndex += 1;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Removes the selected order and updates the count label.
        /// </summary>
        private void buiBtnDel_Click(object sender, EventArgs e)
        {
            try
            {
                buiLoTag.RemoveSelected();
                ShowOneBuildCommandCount(buiLoTag.BindObjects.Count);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        #endregion

        #region 配置多次建筑指令
        /// <summary>
        /// Batch counterpart of buiBtnConfigDel_Click: keeps only ItemBuild1 orders belonging to
        /// other cities.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            try
            {

                bool cok = (bui1CbCity.SelectedValue is int);
                if (!cok)
                {
                    MessageBox.Show("请选择一部城池");
                    return;
                }
                var cid = (int)bui1CbCity.SelectedValue;
                var n = bui1LoTag.BindObjects;
                ArrayList arraylist = new ArrayList();
                foreach (var xnx in n)
                {
                    var xn = xnx as ConfigBuild.ItemBuild1;
                    if (xn == null)
                        continue;
                    if (cid == xn.cid)
                        continue;
                    arraylist.Add(xn);
                }
                bui1LoTag.RemoveAll();
                bui1LoTag.BindObjects = arraylist;
                ShowBatBuildCommandCount(bui1LoTag.BindObjects.Count);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adds a batch order. It replaces any earlier batch order for the same city and building
        /// type, so each city has at most one batch order per bid.
        /// </summary>
        private void bui1BtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                bool cok;
                cok = (bui1CbCity.SelectedValue is int);
                if (!cok)
                {
                    MessageBox.Show("请选择一部城池！");
                    return;
                }
                cok = (bui1Lbbuildtype.SelectedValue is int);
                if (!cok)
                {
                    MessageBox.Show("请选择建筑");
                    return;
                }
                var m = new ConfigBuild.ItemBuild1();
                m.cid = (int)bui1CbCity.SelectedValue;
                m.priority = bui1CbLevel.SelectedIndex;
                m.taglevel = (int)bui1NucLevel.Value;
                m.bid = (int)bui1Lbbuildtype.SelectedValue;
                m.cname = myCitys.First(c => c.cid == m.cid).name;
                // The count comes from buiNucCount, whose range is 1–50.
                m.count = (int)buiNucCount.Value;

                var n = bui1LoTag.BindObjects.ToArray().Select(n1 => n1 as ConfigBuild.ItemBuild1).Where(n1 => n1.cid == m.cid && n1.bid == m.bid).ToList();
                cok = n.Count > 0;
                if (cok)
                {
                    foreach (var n2 in n)
                    {
                        bui1LoTag.RemoveObject(n2);
                    }
                }
                bui1LoTag.AddObject(m);
                ShowBatBuildCommandCount(bui1LoTag.BindObjects.Count);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Removes the selected batch order and updates its count label.
        /// </summary>
        private void bui1BtnDel_Click(object sender, EventArgs e)
        {
            try
            {
                bui1LoTag.RemoveSelected();
                ShowBatBuildCommandCount(bui1LoTag.BindObjects.Count);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Exports only the single orders whose cid matches the selected city, in the same GZip
        /// JSON format as the building export. The user is told to pick another city when none
        /// match, before any file dialog opens.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string savepath;
            bool cok = (buiCbCity.SelectedValue is int);
            if (!cok)
            {
                MessageBox.Show("请选择一部城池");
                return;
            }
            var curcid = (int)buiCbCity.SelectedValue;
            var olist = buiLoTag.BindObjects.ToArray().Select(n => n as ConfigBuild.ItemBuild).Where(m => m.cid == curcid).ToList();
            if (olist.Count == 0)
            {
                MessageBox.Show("请选择一部正在拥有的城池。");
                return;
            }
            savepath = "";
            cok = !getSavePath(AP.buildpath, "请选择导出保存位置", ref savepath);
            if (cok)
                return;
            if (File.Exists(savepath))
                File.Delete(savepath);

            try
            {
                using (FileStream fileStream = new FileStream(savepath, FileMode.Create))
                {
                    // The orders are copied into an ArrayList before serialising, matching the
                    // collection type the other export passes to Serial.JsonSerialize.
                    ArrayList arraylist = new ArrayList();
                    foreach (var m in olist)
                    {
                        arraylist.Add(m);
                    }
                    var str = Serial.JsonSerialize(arraylist);
                    byte[] b = Encoding.UTF8.GetBytes(str);
                    using (var ms = new MemoryStream())
                    {
                        using (GZipStream compressed =
                          new GZipStream(ms, CompressionMode.Compress, true))
                        {
                            compressed.Write(b, 0, b.Length);
                        }
                        var outb = ms.ToArray();
                        fileStream.Write(outb, 0, outb.Length);
                        MessageBox.Show("城内建筑信息已导出成功!");
                    }


                }
                saveFilePath = savepath;
            }
            catch (Exception ez)
            {
                MessageBox.Show("发生错误：" + ez.Message);
            }



        }

        /// <summary>
        /// Passes null sender and args; button1_Click uses neither.
        /// </summary>
        private void 当前城池内的单1建筑指令导出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            button1_Click(null, null);
        }

        /// <summary>
        /// Runs the same handler as the "clear current" button, so it acts on the city selected in
        /// buiCbCity.
        /// </summary>
        private void 清空当前城池内的配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buiBtnConfigDel_Click(null, null);

        }

        /// <summary>
        /// After confirmation, removes every single order for all cities. The batch list is left
        /// as it is.
        /// </summary>
        private void 清空所城池内的配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            bool rb = CheckOprationYes("请确认是否要清空所有城池内的配置信息！");
            if (!rb)
                return;


            buiLoTag.RemoveAll();
            ShowOneBuildCommandCount(0);
            return;
        }

        /// <summary>
        /// The do/while(false) runs once and only gives break a place to jump to. The result is
        /// true only when the user answers Yes.
        /// </summary>
        bool CheckOprationYes(string caption)
        {
            bool b;
            do
            {
                var v1 = MessageBox.Show(caption, "操作确认", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                var cok = (v1 == DialogResult.Yes);
                if (!cok)
                {
                    b = false;
                    break;
                }
                b = true;

            } while (false);
            return b;
        }

        /// <summary>
        /// After confirmation, keeps only the single orders whose cid is still in myCitys and sorts
        /// them by cid, then bid. myCitys must have been filled by UpdateUI first.
        /// </summary>
        private void 清除掉已不存在的城池的建议指令ToolStripMenuItem_Click(object sender, EventArgs e)
        {


            List<ConfigBuild.ItemBuild> nb = null;
            bool cok = !CheckOprationYes("请确认是否要清除掉已不存在的城池的建议指令！");
            if (cok)
                return;

            nb =
            buiLoTag.BindObjects.ToArray().Select(n => n as ConfigBuild.ItemBuild).Where(n => myCitys.Exists(m => m.cid == n.cid))
                                .OrderBy(n => n.cid).ThenBy(n => n.bid).ToList();
            buiLoTag.RemoveAll();
            buiLoTag.BindObjects = ListObjectBox.CreateList(nb);
            ShowOneBuildCommandCount(nb.Count);
        }

        /// <summary>
        /// Loads the selected batch order back into the editor. The city combo is not changed.
        /// </summary>
        private void bui1LoTag_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {

                var o = bui1LoTag.SelectObject;
                if (o == null)
                    return;
                var m = o as ConfigBuild.ItemBuild1;
                bui1Lbbuildtype.SelectedValue = m.bid;
                // priority must be 0–2 and taglevel 1–25 to fit the controls. Out-of-range values
                // throw and are shown by the catch.
                bui1CbLevel.SelectedIndex = m.priority;
                bui1NucLevel.Value = m.taglevel;
                buiNucCount.Value = m.count;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Disposes the designer container along with the components it owns before the base class
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigFrmBuild));
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.bui1CkAutoCut = new System.Windows.Forms.CheckBox();
            this.label29 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.bui1CbCity = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.bui1Lbbuildtype = new System.Windows.Forms.ListBox();
            this.bui1CbLevel = new System.Windows.Forms.ComboBox();
            this.bui1NucLevel = new System.Windows.Forms.NumericUpDown();
            this.bui1BtnImportOut = new System.Windows.Forms.Button();
            this.bui1BtnImportIn = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.label27 = new System.Windows.Forms.Label();
            this.buiNucCount = new System.Windows.Forms.NumericUpDown();
            this.bui1BtnAdd = new System.Windows.Forms.Button();
            this.bui1BtnDel = new System.Windows.Forms.Button();
            this.label28 = new System.Windows.Forms.Label();
            this.bui1LoTag = new DraneTro.rControls.ListObjectBox(this.components);
            this.bud1BtnAutoCut = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.label26 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.buiCbCity = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.buiLbbuildtype = new System.Windows.Forms.ListBox();
            this.buiCbLevel = new System.Windows.Forms.ComboBox();
            this.buiNucLevel = new System.Windows.Forms.NumericUpDown();
            this.buiNucX = new System.Windows.Forms.NumericUpDown();
            this.buiNucY = new System.Windows.Forms.NumericUpDown();
            this.buiBtnImportOut = new System.Windows.Forms.Button();
            this.buiBtnImportIn = new System.Windows.Forms.Button();
            this.buiBtnConfigDel = new System.Windows.Forms.Button();
            this.buiBtnAdd = new System.Windows.Forms.Button();
            this.buiBtnDel = new System.Windows.Forms.Button();
            this.buiLobuild = new DraneTro.rControls.ListObjectBox(this.components);
            this.buiLoTag = new DraneTro.rControls.ListObjectBox(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.当前城池内的单1建筑指令导出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.清除掉已不存在的城池的建议指令ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.清空当前城池内的配置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.清空所城池内的配置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.buiCkAutoCut = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel12.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tlp1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bui1NucLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buiNucCount)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buiNucLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buiNucX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buiNucY)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 535);
            this.panel1.Size = new System.Drawing.Size(518, 41);
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.ColumnCount = 5;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel12.Controls.Add(this.bui1CkAutoCut, 3, 0);
            this.tableLayoutPanel12.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 1;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel12.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel12.TabIndex = 0;
            // 
            // bui1CkAutoCut
            // 
            this.bui1CkAutoCut.Location = new System.Drawing.Point(126, 3);
            this.bui1CkAutoCut.Name = "bui1CkAutoCut";
            this.bui1CkAutoCut.Size = new System.Drawing.Size(58, 22);
            this.bui1CkAutoCut.TabIndex = 32;
            this.bui1CkAutoCut.Text = "扫描城池";
            this.bui1CkAutoCut.UseVisualStyleBackColor = true;
            // 
            // label29
            // 
            this.label29.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label29.Location = new System.Drawing.Point(499, 182);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(51, 28);
            this.label29.TabIndex = 4;
            this.label29.Text = "等级";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tlp1);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox4.Location = new System.Drawing.Point(3, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(245, 529);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "自动升级建筑(优先级1)";
            // 
            // tlp1
            // 
            this.tlp1.ColumnCount = 5;
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tlp1.Controls.Add(this.label4, 0, 7);
            this.tlp1.Controls.Add(this.label32, 2, 6);
            this.tlp1.Controls.Add(this.label30, 2, 3);
            this.tlp1.Controls.Add(this.label31, 0, 0);
            this.tlp1.Controls.Add(this.bui1CbCity, 1, 0);
            this.tlp1.Controls.Add(this.label33, 0, 3);
            this.tlp1.Controls.Add(this.bui1Lbbuildtype, 1, 3);
            this.tlp1.Controls.Add(this.bui1CbLevel, 3, 3);
            this.tlp1.Controls.Add(this.bui1NucLevel, 3, 4);
            this.tlp1.Controls.Add(this.bui1BtnImportOut, 2, 2);
            this.tlp1.Controls.Add(this.bui1BtnImportIn, 3, 2);
            this.tlp1.Controls.Add(this.button12, 0, 2);
            this.tlp1.Controls.Add(this.label27, 2, 5);
            this.tlp1.Controls.Add(this.buiNucCount, 3, 5);
            this.tlp1.Controls.Add(this.bui1BtnAdd, 2, 7);
            this.tlp1.Controls.Add(this.bui1BtnDel, 3, 7);
            this.tlp1.Controls.Add(this.label28, 0, 1);
            this.tlp1.Controls.Add(this.bui1LoTag, 0, 8);
            this.tlp1.Controls.Add(this.bud1BtnAutoCut, 3, 0);
            this.tlp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp1.Location = new System.Drawing.Point(3, 17);
            this.tlp1.Name = "tlp1";
            this.tlp1.RowCount = 10;
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 71.42857F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp1.Size = new System.Drawing.Size(239, 509);
            this.tlp1.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(3, 251);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 30);
            this.label4.TabIndex = 20;
            this.label4.Text = "载入";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label32
            // 
            this.tlp1.SetColumnSpan(this.label32, 3);
            this.label32.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label32.Location = new System.Drawing.Point(108, 223);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(128, 28);
            this.label32.TabIndex = 32;
            this.label32.Text = "建筑名称";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label30
            // 
            this.label30.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label30.Location = new System.Drawing.Point(108, 139);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(51, 28);
            this.label30.TabIndex = 4;
            this.label30.Text = "优先度";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label31
            // 
            this.label31.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label31.Location = new System.Drawing.Point(3, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(36, 28);
            this.label31.TabIndex = 0;
            this.label31.Text = "城池";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bui1CbCity
            // 
            this.tlp1.SetColumnSpan(this.bui1CbCity, 2);
            this.bui1CbCity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bui1CbCity.DropDownHeight = 300;
            this.bui1CbCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bui1CbCity.FormattingEnabled = true;
            this.bui1CbCity.IntegralHeight = false;
            this.bui1CbCity.Location = new System.Drawing.Point(45, 3);
            this.bui1CbCity.Name = "bui1CbCity";
            this.bui1CbCity.Size = new System.Drawing.Size(114, 20);
            this.bui1CbCity.TabIndex = 1;
            // 
            // label33
            // 
            this.label33.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label33.Location = new System.Drawing.Point(3, 139);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(36, 28);
            this.label33.TabIndex = 4;
            this.label33.Text = "设施";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bui1Lbbuildtype
            // 
            this.bui1Lbbuildtype.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bui1Lbbuildtype.FormattingEnabled = true;
            this.bui1Lbbuildtype.ItemHeight = 12;
            this.bui1Lbbuildtype.Location = new System.Drawing.Point(45, 142);
            this.bui1Lbbuildtype.Name = "bui1Lbbuildtype";
            this.tlp1.SetRowSpan(this.bui1Lbbuildtype, 5);
            this.bui1Lbbuildtype.Size = new System.Drawing.Size(57, 136);
            this.bui1Lbbuildtype.TabIndex = 5;
            // 
            // bui1CbLevel
            // 
            this.bui1CbLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bui1CbLevel.FormattingEnabled = true;
            this.bui1CbLevel.Items.AddRange(new object[] {
            "第一优先",
            "第二优先",
            "第三优先"});
            this.bui1CbLevel.Location = new System.Drawing.Point(165, 142);
            this.bui1CbLevel.Name = "bui1CbLevel";
            this.bui1CbLevel.Size = new System.Drawing.Size(58, 20);
            this.bui1CbLevel.TabIndex = 7;
            // 
            // bui1NucLevel
            // 
            this.bui1NucLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bui1NucLevel.Location = new System.Drawing.Point(165, 170);
            this.bui1NucLevel.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.bui1NucLevel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.bui1NucLevel.Name = "bui1NucLevel";
            this.bui1NucLevel.Size = new System.Drawing.Size(58, 21);
            this.bui1NucLevel.TabIndex = 8;
            this.bui1NucLevel.Value = new decimal(new int[] {
            9,
            0,
            0,
            0});
            // 
            // bui1BtnImportOut
            // 
            this.bui1BtnImportOut.Enabled = false;
            this.bui1BtnImportOut.Location = new System.Drawing.Point(108, 114);
            this.bui1BtnImportOut.Name = "bui1BtnImportOut";
            this.bui1BtnImportOut.Size = new System.Drawing.Size(51, 22);
            this.bui1BtnImportOut.TabIndex = 11;
            this.bui1BtnImportOut.Text = "导出";
            this.bui1BtnImportOut.UseVisualStyleBackColor = true;
            this.bui1BtnImportOut.Visible = false;
            // 
            // bui1BtnImportIn
            // 
            this.bui1BtnImportIn.Enabled = false;
            this.bui1BtnImportIn.Location = new System.Drawing.Point(165, 114);
            this.bui1BtnImportIn.Name = "bui1BtnImportIn";
            this.bui1BtnImportIn.Size = new System.Drawing.Size(51, 22);
            this.bui1BtnImportIn.TabIndex = 12;
            this.bui1BtnImportIn.Text = "导入";
            this.bui1BtnImportIn.UseVisualStyleBackColor = true;
            this.bui1BtnImportIn.Visible = false;
            // 
            // button12
            // 
            this.tlp1.SetColumnSpan(this.button12, 2);
            this.button12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button12.Location = new System.Drawing.Point(3, 114);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(99, 22);
            this.button12.TabIndex = 13;
            this.button12.Text = "清除当前";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(108, 195);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(51, 28);
            this.label27.TabIndex = 5;
            this.label27.Text = "数量";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buiNucCount
            // 
            this.buiNucCount.Location = new System.Drawing.Point(165, 198);
            this.buiNucCount.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.buiNucCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.buiNucCount.Name = "buiNucCount";
            this.buiNucCount.Size = new System.Drawing.Size(58, 21);
            this.buiNucCount.TabIndex = 10;
            this.buiNucCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // bui1BtnAdd
            // 
            this.bui1BtnAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bui1BtnAdd.Location = new System.Drawing.Point(108, 254);
            this.bui1BtnAdd.Name = "bui1BtnAdd";
            this.bui1BtnAdd.Size = new System.Drawing.Size(51, 24);
            this.bui1BtnAdd.TabIndex = 17;
            this.bui1BtnAdd.Text = "添加";
            this.bui1BtnAdd.UseVisualStyleBackColor = true;
            this.bui1BtnAdd.Click += new System.EventHandler(this.bui1BtnAdd_Click);
            // 
            // bui1BtnDel
            // 
            this.bui1BtnDel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bui1BtnDel.Location = new System.Drawing.Point(165, 254);
            this.bui1BtnDel.Name = "bui1BtnDel";
            this.bui1BtnDel.Size = new System.Drawing.Size(58, 24);
            this.bui1BtnDel.TabIndex = 18;
            this.bui1BtnDel.Text = "删除";
            this.bui1BtnDel.UseVisualStyleBackColor = true;
            this.bui1BtnDel.Click += new System.EventHandler(this.bui1BtnDel_Click);
            // 
            // label28
            // 
            this.tlp1.SetColumnSpan(this.label28, 5);
            this.label28.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label28.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label28.Location = new System.Drawing.Point(3, 28);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(233, 83);
            this.label28.TabIndex = 19;
            this.label28.Text = "此指令循环充满所在城池所有的此类建筑名称的设施，优先升级建筑等级低且优先度较高的。\r\n填写城池，建筑名称及升级等级后【添加】按钮 添加升级指令；指令会在下面表格中\r\n显示。\r\n\r\n设施不够时用此指令升级第一级设施，系统会自动添加对应设施。";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bui1LoTag
            // 
            this.bui1LoTag.BackColor = System.Drawing.Color.Silver;
            this.bui1LoTag.BindObjects = ((System.Collections.ArrayList)(resources.GetObject("bui1LoTag.BindObjects")));
            this.tlp1.SetColumnSpan(this.bui1LoTag, 5);
            this.bui1LoTag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bui1LoTag.FormattingEnabled = true;
            this.bui1LoTag.IsMutixColor = true;
            this.bui1LoTag.ItemHeight = 12;
            this.bui1LoTag.Location = new System.Drawing.Point(3, 284);
            this.bui1LoTag.Name = "bui1LoTag";
            this.tlp1.SetRowSpan(this.bui1LoTag, 2);
            this.bui1LoTag.Size = new System.Drawing.Size(233, 220);
            this.bui1LoTag.TabIndex = 33;
            this.bui1LoTag.SelectedValueChanged += new System.EventHandler(this.bui1LoTag_SelectedValueChanged);
            // 
            // bud1BtnAutoCut
            // 
            this.tlp1.SetColumnSpan(this.bud1BtnAutoCut, 2);
            this.bud1BtnAutoCut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bud1BtnAutoCut.ForeColor = System.Drawing.Color.DarkRed;
            this.bud1BtnAutoCut.Location = new System.Drawing.Point(165, 3);
            this.bud1BtnAutoCut.Name = "bud1BtnAutoCut";
            this.bud1BtnAutoCut.Size = new System.Drawing.Size(71, 22);
            this.bud1BtnAutoCut.TabIndex = 34;
            this.bud1BtnAutoCut.Text = "批处理分割";
            this.bud1BtnAutoCut.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(110, 162);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 28);
            this.label2.TabIndex = 4;
            this.label2.Text = "等级";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.tableLayoutPanel11);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox7.Location = new System.Drawing.Point(254, 3);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(261, 529);
            this.groupBox7.TabIndex = 2;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "加入建议指令(优先级2)";
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.ColumnCount = 5;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel11.Controls.Add(this.label26, 2, 7);
            this.tableLayoutPanel11.Controls.Add(this.label23, 2, 6);
            this.tableLayoutPanel11.Controls.Add(this.label25, 2, 5);
            this.tableLayoutPanel11.Controls.Add(this.label24, 2, 4);
            this.tableLayoutPanel11.Controls.Add(this.label18, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.buiCbCity, 1, 0);
            this.tableLayoutPanel11.Controls.Add(this.label21, 0, 2);
            this.tableLayoutPanel11.Controls.Add(this.label22, 0, 4);
            this.tableLayoutPanel11.Controls.Add(this.buiLbbuildtype, 1, 4);
            this.tableLayoutPanel11.Controls.Add(this.buiCbLevel, 3, 4);
            this.tableLayoutPanel11.Controls.Add(this.buiNucLevel, 3, 5);
            this.tableLayoutPanel11.Controls.Add(this.buiNucX, 3, 6);
            this.tableLayoutPanel11.Controls.Add(this.buiNucY, 3, 7);
            this.tableLayoutPanel11.Controls.Add(this.buiBtnImportOut, 2, 3);
            this.tableLayoutPanel11.Controls.Add(this.buiBtnImportIn, 3, 3);
            this.tableLayoutPanel11.Controls.Add(this.buiBtnConfigDel, 0, 3);
            this.tableLayoutPanel11.Controls.Add(this.buiBtnAdd, 2, 8);
            this.tableLayoutPanel11.Controls.Add(this.buiBtnDel, 3, 8);
            this.tableLayoutPanel11.Controls.Add(this.buiLobuild, 1, 2);
            this.tableLayoutPanel11.Controls.Add(this.buiLoTag, 0, 9);
            this.tableLayoutPanel11.Controls.Add(this.button1, 0, 7);
            this.tableLayoutPanel11.Controls.Add(this.buiCkAutoCut, 3, 0);
            this.tableLayoutPanel11.Controls.Add(this.checkBox1, 3, 1);
            this.tableLayoutPanel11.Controls.Add(this.label3, 0, 8);
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel11.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 11;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 71.42857F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel11.Size = new System.Drawing.Size(255, 509);
            this.tableLayoutPanel11.TabIndex = 0;
            // 
            // label26
            // 
            this.label26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label26.Location = new System.Drawing.Point(124, 237);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(49, 28);
            this.label26.TabIndex = 5;
            this.label26.Text = "坐标Y";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label23
            // 
            this.label23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label23.Location = new System.Drawing.Point(124, 209);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(49, 28);
            this.label23.TabIndex = 3;
            this.label23.Text = "坐标X";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label25
            // 
            this.label25.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label25.Location = new System.Drawing.Point(124, 181);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(49, 28);
            this.label25.TabIndex = 4;
            this.label25.Text = "等级";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label24
            // 
            this.label24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label24.Location = new System.Drawing.Point(124, 153);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(49, 28);
            this.label24.TabIndex = 4;
            this.label24.Text = "优先度";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label18.Location = new System.Drawing.Point(3, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(43, 25);
            this.label18.TabIndex = 0;
            this.label18.Text = "城池";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buiCbCity
            // 
            this.tableLayoutPanel11.SetColumnSpan(this.buiCbCity, 2);
            this.buiCbCity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiCbCity.DropDownHeight = 300;
            this.buiCbCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.buiCbCity.IntegralHeight = false;
            this.buiCbCity.Location = new System.Drawing.Point(52, 3);
            this.buiCbCity.Name = "buiCbCity";
            this.buiCbCity.Size = new System.Drawing.Size(121, 20);
            this.buiCbCity.TabIndex = 1;
            this.buiCbCity.SelectedValueChanged += new System.EventHandler(this.buiCbCity_SelectedValueChanged);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(3, 49);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(36, 27);
            this.label21.TabIndex = 2;
            this.label21.Text = "建筑";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label22
            // 
            this.label22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label22.Location = new System.Drawing.Point(3, 153);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(43, 28);
            this.label22.TabIndex = 4;
            this.label22.Text = "设施";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buiLbbuildtype
            // 
            this.buiLbbuildtype.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiLbbuildtype.FormattingEnabled = true;
            this.buiLbbuildtype.ItemHeight = 12;
            this.buiLbbuildtype.Location = new System.Drawing.Point(52, 156);
            this.buiLbbuildtype.Name = "buiLbbuildtype";
            this.tableLayoutPanel11.SetRowSpan(this.buiLbbuildtype, 5);
            this.buiLbbuildtype.Size = new System.Drawing.Size(66, 136);
            this.buiLbbuildtype.TabIndex = 5;
            // 
            // buiCbLevel
            // 
            this.buiCbLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiCbLevel.FormattingEnabled = true;
            this.buiCbLevel.Items.AddRange(new object[] {
            "第一优先",
            "第二优先",
            "第三优先"});
            this.buiCbLevel.Location = new System.Drawing.Point(179, 156);
            this.buiCbLevel.Name = "buiCbLevel";
            this.buiCbLevel.Size = new System.Drawing.Size(60, 20);
            this.buiCbLevel.TabIndex = 7;
            // 
            // buiNucLevel
            // 
            this.buiNucLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiNucLevel.Location = new System.Drawing.Point(179, 184);
            this.buiNucLevel.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.buiNucLevel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.buiNucLevel.Name = "buiNucLevel";
            this.buiNucLevel.Size = new System.Drawing.Size(60, 21);
            this.buiNucLevel.TabIndex = 8;
            this.buiNucLevel.Value = new decimal(new int[] {
            9,
            0,
            0,
            0});
            // 
            // buiNucX
            // 
            this.buiNucX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiNucX.Location = new System.Drawing.Point(179, 212);
            this.buiNucX.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.buiNucX.Name = "buiNucX";
            this.buiNucX.Size = new System.Drawing.Size(60, 21);
            this.buiNucX.TabIndex = 9;
            // 
            // buiNucY
            // 
            this.buiNucY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiNucY.Location = new System.Drawing.Point(179, 240);
            this.buiNucY.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.buiNucY.Name = "buiNucY";
            this.buiNucY.Size = new System.Drawing.Size(60, 21);
            this.buiNucY.TabIndex = 10;
            // 
            // buiBtnImportOut
            // 
            this.buiBtnImportOut.Location = new System.Drawing.Point(124, 128);
            this.buiBtnImportOut.Name = "buiBtnImportOut";
            this.buiBtnImportOut.Size = new System.Drawing.Size(49, 22);
            this.buiBtnImportOut.TabIndex = 11;
            this.buiBtnImportOut.Text = "导出";
            this.buiBtnImportOut.UseVisualStyleBackColor = true;
            this.buiBtnImportOut.Click += new System.EventHandler(this.buiBtnImportOut_Click);
            // 
            // buiBtnImportIn
            // 
            this.buiBtnImportIn.Location = new System.Drawing.Point(179, 128);
            this.buiBtnImportIn.Name = "buiBtnImportIn";
            this.buiBtnImportIn.Size = new System.Drawing.Size(51, 22);
            this.buiBtnImportIn.TabIndex = 12;
            this.buiBtnImportIn.Text = "导入";
            this.buiBtnImportIn.UseVisualStyleBackColor = true;
            this.buiBtnImportIn.Click += new System.EventHandler(this.buiBtnImportIn_Click);
            // 
            // buiBtnConfigDel
            // 
            this.tableLayoutPanel11.SetColumnSpan(this.buiBtnConfigDel, 2);
            this.buiBtnConfigDel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiBtnConfigDel.Location = new System.Drawing.Point(3, 128);
            this.buiBtnConfigDel.Name = "buiBtnConfigDel";
            this.buiBtnConfigDel.Size = new System.Drawing.Size(115, 22);
            this.buiBtnConfigDel.TabIndex = 13;
            this.buiBtnConfigDel.Text = "清除当前";
            this.buiBtnConfigDel.UseVisualStyleBackColor = true;
            this.buiBtnConfigDel.Click += new System.EventHandler(this.buiBtnConfigDel_Click);
            // 
            // buiBtnAdd
            // 
            this.buiBtnAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiBtnAdd.Location = new System.Drawing.Point(124, 268);
            this.buiBtnAdd.Name = "buiBtnAdd";
            this.buiBtnAdd.Size = new System.Drawing.Size(49, 25);
            this.buiBtnAdd.TabIndex = 15;
            this.buiBtnAdd.Text = "添加";
            this.buiBtnAdd.UseVisualStyleBackColor = true;
            this.buiBtnAdd.Click += new System.EventHandler(this.buiBtnAdd_Click);
            // 
            // buiBtnDel
            // 
            this.buiBtnDel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiBtnDel.Location = new System.Drawing.Point(179, 268);
            this.buiBtnDel.Name = "buiBtnDel";
            this.buiBtnDel.Size = new System.Drawing.Size(60, 25);
            this.buiBtnDel.TabIndex = 16;
            this.buiBtnDel.Text = "删除";
            this.buiBtnDel.UseVisualStyleBackColor = true;
            this.buiBtnDel.Click += new System.EventHandler(this.buiBtnDel_Click);
            // 
            // buiLobuild
            // 
            this.buiLobuild.BindObjects = ((System.Collections.ArrayList)(resources.GetObject("buiLobuild.BindObjects")));
            this.tableLayoutPanel11.SetColumnSpan(this.buiLobuild, 4);
            this.buiLobuild.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiLobuild.FormattingEnabled = true;
            this.buiLobuild.IsMutixColor = true;
            this.buiLobuild.ItemHeight = 12;
            this.buiLobuild.Location = new System.Drawing.Point(52, 52);
            this.buiLobuild.Name = "buiLobuild";
            this.buiLobuild.Size = new System.Drawing.Size(200, 64);
            this.buiLobuild.TabIndex = 17;
            this.buiLobuild.SelectedValueChanged += new System.EventHandler(this.buiLobuild_SelectedValueChanged);
            // 
            // buiLoTag
            // 
            this.buiLoTag.BackColor = System.Drawing.Color.Silver;
            this.buiLoTag.BindObjects = ((System.Collections.ArrayList)(resources.GetObject("buiLoTag.BindObjects")));
            this.tableLayoutPanel11.SetColumnSpan(this.buiLoTag, 5);
            this.buiLoTag.ContextMenuStrip = this.contextMenuStrip1;
            this.buiLoTag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buiLoTag.FormattingEnabled = true;
            this.buiLoTag.IsMutixColor = true;
            this.buiLoTag.ItemHeight = 12;
            this.buiLoTag.Location = new System.Drawing.Point(3, 299);
            this.buiLoTag.Name = "buiLoTag";
            this.tableLayoutPanel11.SetRowSpan(this.buiLoTag, 2);
            this.buiLoTag.Size = new System.Drawing.Size(249, 196);
            this.buiLoTag.TabIndex = 18;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.当前城池内的单1建筑指令导出ToolStripMenuItem,
            this.toolStripSeparator1,
            this.清除掉已不存在的城池的建议指令ToolStripMenuItem,
            this.toolStripSeparator2,
            this.清空当前城池内的配置ToolStripMenuItem,
            this.清空所城池内的配置ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(251, 104);
            // 
            // 当前城池内的单1建筑指令导出ToolStripMenuItem
            // 
            this.当前城池内的单1建筑指令导出ToolStripMenuItem.Name = "当前城池内的单1建筑指令导出ToolStripMenuItem";
            this.当前城池内的单1建筑指令导出ToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.当前城池内的单1建筑指令导出ToolStripMenuItem.Text = "选定城池内的指令导出";
            this.当前城池内的单1建筑指令导出ToolStripMenuItem.Click += new System.EventHandler(this.当前城池内的单1建筑指令导出ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(247, 6);
            // 
            // 清除掉已不存在的城池的建议指令ToolStripMenuItem
            // 
            this.清除掉已不存在的城池的建议指令ToolStripMenuItem.Name = "清除掉已不存在的城池的建议指令ToolStripMenuItem";
            this.清除掉已不存在的城池的建议指令ToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.清除掉已不存在的城池的建议指令ToolStripMenuItem.Text = "清除掉已城池正被占有的指令";
            this.清除掉已不存在的城池的建议指令ToolStripMenuItem.Click += new System.EventHandler(this.清除掉已不存在的城池的建议指令ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(247, 6);
            // 
            // 清空当前城池内的配置ToolStripMenuItem
            // 
            this.清空当前城池内的配置ToolStripMenuItem.Name = "清空当前城池内的配置ToolStripMenuItem";
            this.清空当前城池内的配置ToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.清空当前城池内的配置ToolStripMenuItem.Text = "清空选择城池内的指令";
            this.清空当前城池内的配置ToolStripMenuItem.Click += new System.EventHandler(this.清空当前城池内的配置ToolStripMenuItem_Click);
            // 
            // 清空所城池内的配置ToolStripMenuItem
            // 
            this.清空所城池内的配置ToolStripMenuItem.Name = "清空所城池内的配置ToolStripMenuItem";
            this.清空所城池内的配置ToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.清空所城池内的配置ToolStripMenuItem.Text = "清空所有城池内的指令";
            this.清空所城池内的配置ToolStripMenuItem.Click += new System.EventHandler(this.清空所城池内的配置ToolStripMenuItem_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(3, 240);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(43, 22);
            this.button1.TabIndex = 20;
            this.button1.Text = "生成";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // buiCkAutoCut
            // 
            this.tableLayoutPanel11.SetColumnSpan(this.buiCkAutoCut, 2);
            this.buiCkAutoCut.ForeColor = System.Drawing.Color.DarkRed;
            this.buiCkAutoCut.Location = new System.Drawing.Point(179, 3);
            this.buiCkAutoCut.Name = "buiCkAutoCut";
            this.buiCkAutoCut.Size = new System.Drawing.Size(71, 19);
            this.buiCkAutoCut.TabIndex = 14;
            this.buiCkAutoCut.Text = "批处理分割";
            this.buiCkAutoCut.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.tableLayoutPanel11.SetColumnSpan(this.checkBox1, 2);
            this.checkBox1.ForeColor = System.Drawing.Color.DarkRed;
            this.checkBox1.Location = new System.Drawing.Point(179, 28);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(72, 16);
            this.checkBox1.TabIndex = 21;
            this.checkBox1.Text = "选择城池立即生成";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 245);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 31);
            this.label3.TabIndex = 19;
            this.label3.Text = "载入";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.56596F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.43404F));
            this.tableLayoutPanel2.Controls.Add(this.groupBox4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox7, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(518, 535);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // ConfigFrmBuild
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 576);
            this.Controls.Add(this.tableLayoutPanel2);
            this.DelayNumerMax = 3600;
            this.DelayNumerMin = 10;
            this.DelayNumerTiJian = 120;
            this.DelayNumerValue = 120;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ConfigFrmBuild";
            this.Text = "建筑";
            this.Load += new System.EventHandler(this.ConfigFrmBuild_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            this.tableLayoutPanel12.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.tlp1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bui1NucLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buiNucCount)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buiNucLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buiNucX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buiNucY)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Extension for file filters in both file dialogs.
        /// </summary>
        private readonly string exd;
        /// <summary>
        /// Text used in the file dialogs' titles and filters and at the end of the default export
        /// name.
        /// </summary>
        private readonly string title;


        #region 组件设计器生成的代码

        /// <summary>
        /// Container created in InitializeComponent for components such as the ListObjectBoxes and
        /// the context menu; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.CheckBox bui1CkAutoCut;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TableLayoutPanel tlp1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox bui1CbCity;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ListBox bui1Lbbuildtype;
        private System.Windows.Forms.ComboBox bui1CbLevel;
        private System.Windows.Forms.NumericUpDown bui1NucLevel;
        private System.Windows.Forms.Button bui1BtnImportOut;
        private System.Windows.Forms.Button bui1BtnImportIn;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.NumericUpDown buiNucCount;
        private System.Windows.Forms.Button bui1BtnAdd;
        private System.Windows.Forms.Button bui1BtnDel;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox buiCbCity;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ListBox buiLbbuildtype;
        private System.Windows.Forms.ComboBox buiCbLevel;
        private System.Windows.Forms.NumericUpDown buiNucLevel;
        private System.Windows.Forms.NumericUpDown buiNucX;
        private System.Windows.Forms.NumericUpDown buiNucY;
        private System.Windows.Forms.Button buiBtnImportOut;
        private System.Windows.Forms.Button buiBtnImportIn;
        private System.Windows.Forms.CheckBox buiCkAutoCut;
        private System.Windows.Forms.Button buiBtnConfigDel;
        private System.Windows.Forms.Button buiBtnAdd;
        private System.Windows.Forms.Button buiBtnDel;
        /// <summary>
        /// Current buildings of the selected city, as ItemBuild entries without cid, refilled on
        /// every city change.
        /// </summary>
        private rControls.ListObjectBox buiLobuild;
        /// <summary>
        /// Queued single orders for all cities; the context menu acts on this list.
        /// </summary>
        private rControls.ListObjectBox buiLoTag;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Queued batch orders (ItemBuild1) for all cities.
        /// </summary>
        private rControls.ListObjectBox bui1LoTag;
        private System.Windows.Forms.CheckBox bud1BtnAutoCut;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 当前城池内的单1建筑指令导出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 清空所城池内的配置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 清空当前城池内的配置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 清除掉已不存在的城池的建议指令ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.CheckBox checkBox1;
        #endregion
    }
}
