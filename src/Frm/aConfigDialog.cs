/*
 * Serves as the shared base for settings dialogs. ConfigShow passes the saved command string to
 * the overridable LoadParameterString and shows the form. On confirm, RealOK builds a new string
 * with SaveParameterString and raises OnConfigSaved with the operation type, that string, and the
 * delay box's enabled flag and value; confirm and cancel both end in ConfigClose. In between,
 * derived dialogs read cities, heroes, name tables and equipment from the GameControl in GC, and
 * the city, hero and busy-list lookups return an empty list or null instead of throwing when GC is
 * missing, offline or fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rControls;
using DraneTro.rObjects;
using r = DraneTro.rObjects;
namespace DraneTro.Frm
{
    /// <summary>
    /// 加载配置对话框的基类
    /// </summary>
    class aConfigDialog : aDialog, IConfig
    {
        public aConfigDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Listeners attach through OnConfigSaved, which forwards to this field, and RealOK invokes
        /// the field directly; with no listeners it stays null and no event is raised.
        /// </summary>
        private event ConfigElpsed my;
        /// <summary>
        /// 当配置完成时触发事件
        /// </summary>
        public event ConfigElpsed OnConfigSaved { add { my += value; } remove { my -= value; } }
        /// <summary>
        /// 上一次执行的命令
        /// </summary>
        public string LastCommandStr { get; set; }
        /// <summary>
        /// Stays Unknow unless a derived dialog assigns it; it is the first argument of the saved
        /// event and the value AT returns.
        /// </summary>
        public AutoType _at = AutoType.Unknow;

        /// <summary>
        /// 游戏控制对象
        /// </summary>
        public GameControl GC;

        /// <summary>
        /// 当前配置对应的操作类型
        /// </summary>
        public AutoType AT { get { return _at; } }

        /// <summary>
        /// 加载并显示对话框
        /// </summary>
        /// <param name="owner">试图拥有这个对话框的父窗体</param>
        /// <param name="CommandStr">复合参数命令</param>
        public void ConfigShow(IWin32Window owner, string CommandStr)
        {
            // GC is taken from the owner only when nothing set it earlier, and the cast leaves it
            // null if the owner is not a GameControl.
            if (GC == null)
            {
                GC = owner as GameControl;
            }
            LastCommandStr = CommandStr;
            // The string is loaded before Show so the controls already hold the saved settings
            // when the form appears; a dialog that is already visible is reloaded but not shown
            // again.
            LoadParameterString(CommandStr);
            if (!this.Visible) {
                Show(owner);
            }
        }
        /// <summary>
        /// Set to true by ConfigClose just before it calls Close.
        /// </summary>
        bool isRealClose = false;
        /// <summary>
        /// 强制关闭当前对话框
        /// </summary>
        public void ConfigClose()
        {
            isRealClose = true;
            Close();
        }
        /// <summary>
        /// 根据AssistantData来定位窗口的左上角坐标
        /// </summary>
        public void PosationLoad()
        {
            // Places the dialog 190 pixels right of and 110 pixels below LocationX and LocationY
            // of AD.
            this.Left = AD.LocationX + 190;
            this.Top = AD.LocationY + 110;
        }

        /// <summary>
        /// 获取城市信息
        /// </summary>
        public List<rxcityi> GetUserCitys()
        {
            try
            {
                if (GC != null && GC.IsOnLine)
                {
                    List<rxcityi> list = GC.getUserCities();
                    // Cities are ordered by type, highest first, so the city with the largest type
                    // value comes first.
                    return list.OrderByDescending(n => n.type).ToList();
                }
            }
            catch
            {
            }
            return new List<rxcityi>();
        }
        /// <summary>
        /// 获取出战武将信息
        /// </summary>
        public List<ItemHero> GetCityHeros(int vcid)
        {
            try
            {
                if (GC != null && GC.IsOnLine)
                {
                    return GC.GetCityHeros(vcid);
                }
            }
            catch
            {
            }
            return new List<ItemHero>();
        }
        /// <summary>
        /// 获取城市信息
        /// </summary>
        public rxCity GetCity(int vcid)
        {
            try
            {
                if (GC != null && GC.IsOnLine)
                {
                    string info;
                    // The text returned through info is not used; only the city object is
                    // returned.
                    return GC.getCityInfo(vcid, true, out info);
                }
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// 获取建筑字符串对应表
        /// </summary>
        public Dictionary<int, string> GetBulidDictionary()
        {
            return GC.buildingNameMap;
        }
        /// <summary>
        /// 获取科技字符串对应表
        /// </summary>
        public Dictionary<int, string> GetTechnicNameMap()
        {
            return GC.technicNameMap;
        }
        /// <summary>
        /// 获取兵种字符串对应表
        /// </summary>
        public Dictionary<int, string> GetSoldierNameMap()
        {
            Dictionary<int, string> map = new Dictionary<int, string>();
            foreach (KeyValuePair<int, string> p in GC.soldierNameMap)
            {
                // Keeps only keys 0 to 12 and 45 to 50, so a key of 13 or 44 is dropped and 47 is
                // kept.
                if (p.Key <= 12 || (p.Key >= 45 && p.Key <= 50))
                {
                    map.Add(p.Key, p.Value);
                }
            }
            return map;
        }
        /// <summary>
        /// 获取黑名单
        /// </summary>
        public List<int> getBusyHis()
        {
            List<int> list = new List<int>();
            try
            {
                if (GC != null && GC.IsOnLine)
                {
                    // Offline or with no GC the result is a new empty list, so callers never
                    // receive null from this path.
                    list = GC.busyHeros;
                }
                return list;
            }
            catch
            {
                return list;
            }
        }

        /// <summary>
        /// 获取装备信息
        /// </summary>
        public bool GetArmors(out List<Armor> alist, out int maxCount, out string err)
        {
            // Unlike the lookups above, this passes straight to GC with no null or online check,
            // and the success flag, list, count and error text all come from GC.
            return GC.loadUserArmor(out alist, out maxCount, out err);
        }

        /// <summary>
        /// 装备信息操作
        /// </summary>
        public bool armorOpration(string opration, out string err, params object[] pars)
        {
            return GC.armorOpration(opration, out err, pars);
        }

        /// <summary>
        /// 武将装备信息操作
        /// </summary>
        public bool armorOpration(string heradname, string opration, out string err, params object[] pars)
        {
            return GC.armorOpration(heradname, opration, out err, pars);
        }

        #region override XXXXXXX
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tlp120150415001 = new System.Windows.Forms.TableLayoutPanel();
            this.nu20150415_1 = new System.Windows.Forms.NumericUpDown();
            this.lab20150412_2 = new System.Windows.Forms.Label();
            this.nuDelayNumber = new System.Windows.Forms.NumericUpDown();
            this.lab20150412_1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tlp120150415001.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nu20150415_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuDelayNumber)).BeginInit();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.tlp120150415001);
            this.panel1.Location = new System.Drawing.Point(0, 465);
            this.panel1.Size = new System.Drawing.Size(466, 44);
            this.panel1.Controls.SetChildIndex(this.tlp120150415001, 0);
            this.tlp120150415001.ColumnCount = 5;
            this.tlp120150415001.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(
                    System.Windows.Forms.SizeType.Absolute, 67.0F));
            this.tlp120150415001.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(
                    System.Windows.Forms.SizeType.Absolute, 68.0F));
            this.tlp120150415001.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(
                    System.Windows.Forms.SizeType.Absolute, 53.0F));
            this.tlp120150415001.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(
                    System.Windows.Forms.SizeType.Absolute, 60.0F));
            this.tlp120150415001.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(
                    System.Windows.Forms.SizeType.Absolute, 20.0F));
            this.tlp120150415001.Controls.Add(this.nu20150415_1, 3, 0);
            this.tlp120150415001.Controls.Add(this.lab20150412_2, 0, 0);
            this.tlp120150415001.Controls.Add(this.nuDelayNumber, 1, 0);
            this.tlp120150415001.Controls.Add(this.lab20150412_1, 2, 0);
            this.tlp120150415001.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlp120150415001.Location = new System.Drawing.Point(0, 2);
            this.tlp120150415001.Name = "tlp120150415001";
            this.tlp120150415001.RowCount = 1;
            this.tlp120150415001.RowStyles.Add(
                new System.Windows.Forms.RowStyle(
                    System.Windows.Forms.SizeType.Percent, 100.0F));
            this.tlp120150415001.Size = new System.Drawing.Size(280, 28);
            this.tlp120150415001.TabIndex = 2;
            this.nu20150415_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nu20150415_1.Enabled = false;
            this.nu20150415_1.Location = new System.Drawing.Point(191, 3);
            this.nu20150415_1.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nu20150415_1.Name = "20150415_1";
            this.nu20150415_1.Size = new System.Drawing.Size(54, 20);
            this.nu20150415_1.TabIndex = 2;
            this.lab20150412_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab20150412_2.Location = new System.Drawing.Point(3, 0);
            this.lab20150412_2.Name = "lab20150412_2";
            this.lab20150412_2.Size = new System.Drawing.Size(61, 28);
            this.lab20150412_2.TabIndex = 0;
            this.lab20150412_2.Text = "1VZo(";
            this.lab20150412_2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.nuDelayNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuDelayNumber.Location = new System.Drawing.Point(70, 3);
            this.nuDelayNumber.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nuDelayNumber.Name = "AAAAAAAAAAAAAAAAA";
            this.nuDelayNumber.Size = new System.Drawing.Size(62, 20);
            this.nuDelayNumber.TabIndex = 1;
            this.lab20150412_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab20150412_1.Location = new System.Drawing.Point(138, 0);
            this.lab20150412_1.Name = "lab20150412_1";
            this.lab20150412_1.Size = new System.Drawing.Size(47, 28);
            this.lab20150412_1.TabIndex = 2;
            this.lab20150412_1.Text = "]S";
            this.lab20150412_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 509);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "IIIIIIIIIIIIIIIIIIIIIIIIIII";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "IIIIIIIIIIIIIIIIIIIIIIIIIII";
            this.WarinText = "";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.aConfigDialog_FormClosing);
            this.panel1.ResumeLayout(false);
            this.tlp120150415001.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nu20150415_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuDelayNumber)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private Label lab20150412_2;
        private Label lab20150412_1;
        private NumericUpDown nuDelayNumber;
        private TableLayoutPanel tlp120150415001;
        private NumericUpDown nu20150415_1;
        /// <summary>
        /// Matches the signature of ThreadFunction so Invoke can call it back on the UI thread.
        /// </summary>
        private delegate void ThreadWork(string info);
        /// <summary>
        /// 在界面线程中显示提示信息
        /// </summary>
        public void ThreadFunction(string info)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the worker until the call re-enters this method on the UI thread,
                // where the else branch shows the message.
                this.Invoke(new ThreadWork(ThreadFunction), new object[] { info });
            }
            else if (this.IsDisposed == false)
            {
                // A form that was disposed in the meantime is skipped, so no message box is shown
                // with a dead owner.
                MessageBox.Show(this, info);
            }
        }
        /// <summary>
        /// 加载复合参数命令字符串
        /// </summary>
        protected virtual void LoadParameterString(string CommandStr)
        {
        }
        /// <summary>
        /// 复合参数命令字符串
        /// </summary>
        protected virtual string SaveParameterString()
        {
            // Derived dialogs override this to encode their settings; the base sends an empty
            // string to listeners.
            return "";
        }
        private string SaveCommandStr;

        private void aConfigDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// 重写父类实现
        /// </summary>
        protected override void RealOK()
        {
            try
            {
                SaveCommandStr = SaveParameterString();
                // Arguments are, in order: the operation type, the new command string, whether the
                // delay box is enabled, and its value.
                if (my != null) my(_at, SaveCommandStr, DelayNumerCtrl, DelayNumerValue);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            // Runs even after an exception, so the dialog closes whether or not the listeners
            // succeeded.
            ConfigClose();
        }
        /// <summary>
        /// 重写父类实现
        /// </summary>
        protected override void RealCancel()
        {
            ConfigClose();
        }

        /// <summary>
        /// 获取或设置延迟数值是否可用。
        /// </summary>
        public bool DelayNumerCtrl
        {
            get { return this.nuDelayNumber.Enabled; }
            set { this.nuDelayNumber.Enabled = value; }
        }
        
        /// <summary>
        /// 获取或设置显示上限。
        /// </summary>
        public int DelayNumerMax
        {
            // The decimal bounds are cast to int; the designer sets Maximum to 999999999, which
            // fits.
            get { return (int)this.nuDelayNumber.Maximum; }
            set { this.nuDelayNumber.Maximum = value; }
        }

        /// <summary>
        /// 获取或设置显示下限。
        /// </summary>
        public int DelayNumerMin
        {
            get { return (int)this.nuDelayNumber.Minimum; }
            set { this.nuDelayNumber.Minimum = value; }
        }
        /// <summary>
        /// 获取或设置显示当前值
        /// </summary>
        public int DelayNumerValue
        {
            get { return (int)this.nuDelayNumber.Value; }
            // The value is clamped into the box's range first; with Minimum 0 and Maximum 100,
            // setting 150 stores 100 and setting -5 stores 0.
            set { this.nuDelayNumber.Value = Math.Max((int)this.nuDelayNumber.Minimum, Math.Min((int)this.nuDelayNumber.Maximum, value)); }
        }
        /// <summary>
        /// 获取或设置第二个数值框的当前值。
        /// </summary>
        public int DelayNumerTiJian
        {
            get { return (int)this.nu20150415_1.Value; }
            // This setter does not clamp, so a value outside the box's Minimum and Maximum makes
            // NumericUpDown throw ArgumentOutOfRangeException.
            set { this.nu20150415_1.Value = value; }
        }
    }
}
