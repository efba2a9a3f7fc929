/*
 * The account panel's state and its task framework. One MyAutoThread per task type sits in
 * mainHashTable and has one row in navTable, the task grid's table: CreateNewThreadProcess makes
 * both, binding the task type to its worker dothreadN. A grid click reaches NavClik (settings or
 * start/stop), the grid menu adds a task, 执行 starts or stops every enabled task, and the workers
 * report their start and stop through gameThreadStart/gameThreadStop, which mark the grid row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.rConfigs;
using DraneTro.rObjects;
using NetViewTool;

namespace DraneTro.rControls
{
    internal partial class GameControl : System.Windows.Forms.UserControl
    {
        #region 会话状态
        private StateChange aej;
        /// <summary>
        /// Set when the session is up (wincap_OnHttpPackDataed), cleared by OnlineConfigSave.
        /// </summary>
        private bool _isonline;
        private bool isNomalWidth;
        private ExtendedWebBrowser wb;
        private string password = "";
        private string gameUrl = "";
        private bool notView;
        private bool isAutoLogin;
        private bool isStartAutoLogin;
        private bool configLoadBeforeStart;
        private string host = "";
        private string hostIP = "";
        private string machineMark = "";
        private string swfPassurl = "";
        private DraneTro.Command.Command cmd;
        private string serverName = "";
        private string flagchar = "";
        private int nobility;
        private int timeoffset;
        internal Dictionary<int, string> buildingNameMap = new Dictionary<int, string>();
        internal Dictionary<int, string> technicNameMap = new Dictionary<int, string>();
        internal Dictionary<int, string> soldierNameMap = new Dictionary<int, string>();
        private Dictionary<int, int> soldierSpeedMap = new Dictionary<int, int>();
        private Dictionary<int, int> soldierRangeMap = new Dictionary<int, int>();
        private Dictionary<int, int> soldierApMap = new Dictionary<int, int>();
        private Dictionary<int, int> soldierTypeMap = new Dictionary<int, int>();
        private Dictionary<int, long> heroTotalExpMap = new Dictionary<int, long>();
        private string endpointDomain = "";
        private int endpointChatPort;
        private string EndPointChibi = "";
        private int EndPointChibiPort;
        private bool battlenetEnabled;
        private bool isvip;
        private DateTime loginTime;
        private int battlefieldid;
        private WarnConfig waring_tool;
        public List<int> busyHeros;
        private List<TaskwildTag> taskWilds;
        private DateTime cityflash;
        private DateTime heroflash;
        private DateTime goodsflash;
        private bool logIniOK;
        private string logSN = "";
        private string gameLogPath = "";
        private bool CommandIniOK;
        private Thread threadSystem;
        private WinCapHelper wincap;
        #endregion

        #region 任务框架
        /// <summary>
        /// One worker per task type; locked whenever it is walked or changed.
        /// </summary>
        private List<MyAutoThread> mainHashTable;
        /// <summary>
        /// The task grid's table (CreatedTable), one row per worker, in the grid's row order.
        /// </summary>
        private DataTable navTable;
        private bool IsAllThreadStop;
        /// <summary>
        /// The error a report page request gives while the session must log in again.
        /// </summary>
        private const string NEED_LOGIN = "NEED_LOGIN";
        private DraneTro.Frm.IConfig currentConfigFrm;

        internal partial class MyAutoThread
        {
            public MyAutoThread(AutoType at, ParameterizedThreadStart pts)
            {
                _at = at;
                _pts = pts;
                _synroot = new object();
                _configstring = "";
                _error = "";
                CheckSacnConfig("");
            }

            /// <summary>The task type, as the settings dialogs name it.</summary>
            public AutoType ConfigFrmType { get { return _at; } }

            public AutoType AutoType { get { return _at; } }
        }

        /// <summary>
        /// Matches a worker against the task type of a clicked grid row (NavClik).
        /// </summary>
        private sealed class TaskTypeMatch
        {
            public AutoType myat;

            public bool IsTaskToConfigure(MyAutoThread m) => m.AT == myat;

            public bool IsTaskToSwitch(MyAutoThread m) => m.AT == myat;
        }

        /// <summary>
        /// The worker of a task type; null where the worker is not written yet.
        /// </summary>
        private ParameterizedThreadStart getThreadProc(AutoType at)
        {
            switch (at)
            {
                case AutoType.自动出征:
                    return troopStartWorker;
                case AutoType.自动内政:
                    return interiorWorker;
                case AutoType.自动科技:
                    return technologyWorker;
                case AutoType.据点战场:
                    return warPointWorker;
                case AutoType.招募兵将:
                    return recruitWorker;
                case AutoType.自动历练:
                    return trainingWorker;
                case AutoType.任务设置:
                    return taskingWorker;
                case AutoType.自动养兵:
                    return troopSpringWorker;
                case AutoType.自动建设:
                    return buildWorker;
                case AutoType.占领采集:
                    return wildGetWorker;
                case AutoType.自动强化:
                    return strengthenWorker;
                case AutoType.报警设置:
                    return warningWorker;
                case AutoType.烽火征途:
                    return fenghuoWorker;
                // 剧情战场, 战斗指挥, 自动赤壁 and 快速过关 have no worker (GameControl.Workers.cs).
                default:
                    return null;
            }
        }

        /// <summary>
        /// Makes the worker of a task type and its grid row. With loadFile the saved settings line
        /// (gamePath + N.ini) is read, otherwise configLine (the same "delay,settings" form).
        /// </summary>
        private void CreateNewThreadProcess(AutoType at, bool loadFile, string configLine)
        {
            MyAutoThread mat;
            lock (mainHashTable)
            {
                if (mainHashTable.Exists(item => item.AT == at))
                    return;
                mat = new MyAutoThread(at, getThreadProc(at));
                string line = loadFile ? getCommandFromFile(gamePath + string.Format("{0}.ini", (int)at)) : configLine;
                mat.ConfigString = mat.CheckSacnConfig(line ?? "");
                // Loaded settings are not written back by the first thread-side save.
                mat.IsModify = loadFile;
                mainHashTable.Add(mat);
            }
            if (InvokeRequired)
                Invoke(new Action<MyAutoThread>(addNavRow), mat);
            else
                addNavRow(mat);
        }

        private void addNavRow(MyAutoThread mat)
        {
            lock (navTable)
            {
                DataRow row = navTable.NewRow();
                row[XmlRootNav.NAV_AT_COL] = (int)mat.AT;
                row[XmlRootNav.NAV_CMD_COL] = mat.ConfigString;
                row[XmlRootNav.NAV_ISCONTRL_COL] = false;
                row[XmlRootNav.NAV_STATUS_COL] = "STOP";
                row[XmlRootNav.NAV_DEL_COL] = "删除";
                navTable.Rows.Add(row);
            }
            markConfigState(OkFormat(mat.AT, mat.ConfigString), mat.AT);
        }

        /// <summary>
        /// Removes a task: its worker stops, its row and its settings file go.
        /// </summary>
        private void deleteThreadProcess(AutoType at)
        {
            MyAutoThread mat = getMAT(at);
            if (mat != null)
            {
                mat.Stop();
                lock (mainHashTable)
                {
                    mainHashTable.Remove(mat);
                }
            }
            lock (navTable)
            {
                for (int i = navTable.Rows.Count - 1; i >= 0; i--)
                {
                    if (AP.INT(navTable.Rows[i][XmlRootNav.NAV_AT_COL]) == (int)at)
                        navTable.Rows.RemoveAt(i);
                }
            }
            try
            {
                if (gamePath != "")
                    File.Delete(gamePath + string.Format("{0}.ini", (int)at));
            }
            catch (Exception ex)
            {
                threadShow(MessageType.Error, "删除任务配置出错:" + ex.Message);
            }
            createEnum(gt);
        }

        /// <summary>
        /// Starts every task whose row is enabled and whose settings are valid.
        /// </summary>
        private void StartAllThread()
        {
            lock (mainHashTable)
            {
                foreach (MyAutoThread mat in mainHashTable)
                {
                    if (mat.IsRun || !getAutoType(mat.AT))
                        continue;
                    if (OkFormat(mat.AT, mat.ConfigString) != FormatState.正常)
                    {
                        threadShow(MessageType.Warning, string.Format("[{0}] 配置不正确，未启动", mat.AT));
                        continue;
                    }
                    mat.Start();
                    if (mat.Error != "")
                    {
                        // a type with no worker: say why, and leave it stopped
                        threadShowErr(mat.ToString() + mat.Error);
                        mat.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// A worker reports that it runs: its row shows AUTO.
        /// </summary>
        private void gameThreadStart(AutoType at)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            BeginInvoke(new Action<AutoType, bool>(checkThreadCtrolBtnState), at, true);
            threadShow(MessageType.Success, string.Format("[{0}] 已启动", at));
        }

        /// <summary>
        /// A worker reports that it stopped: its row shows STOP.
        /// </summary>
        private void gameThreadStop(AutoType at)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            BeginInvoke(new Action<AutoType, bool>(checkThreadCtrolBtnState), at, false);
            threadShow(MessageType.Common, string.Format("[{0}] 已停止", at));
        }

        /// <summary>
        /// Colours the settings cell of a task's row by the state of its settings.
        /// </summary>
        private void markConfigState(FormatState fs, AutoType at)
        {
            lock (navTable)
            {
                for (int i = 0; i < navTable.Rows.Count && i < dgvNav.Rows.Count; i++)
                {
                    if (AP.INT(navTable.Rows[i][XmlRootNav.NAV_AT_COL]) != (int)at)
                        continue;
                    dgvNav.Rows[i].Cells[1].Tag = fs;
                    dgvNav.InvalidateCell(1, i);
                    break;
                }
            }
        }

        /// <summary>
        /// Before run-all/stop-all: the button is held until ams.
        /// </summary>
        private void amr()
        {
            btnAllContrl.Enabled = false;
        }

        /// <summary>
        /// After run-all/stop-all: the button offers the other way.
        /// </summary>
        private void ams()
        {
            btnAllContrl.Text = IsAllThreadStop ? "执行" : "停止";
            btnAllContrl.Tag = IsAllThreadStop;
            btnAllContrl.Enabled = true;
        }

        /// <summary>
        /// Enables or disables a control or tool-strip item found by its name (or, failing that,
        /// a button by its text).
        /// </summary>
        private void SetButtonState(string name, bool enabled)
        {
            Control[] found = Controls.Find(name, true);
            if (found.Length > 0)
            {
                foreach (Control c in found)
                    c.Enabled = enabled;
                return;
            }
            foreach (ToolStripItem item in toolStrip1.Items)
            {
                if (item.Name == name)
                {
                    item.Enabled = enabled;
                    return;
                }
            }
            SetButtonStateByText(this, name, enabled);
        }

        private static bool SetButtonStateByText(Control parent, string text, bool enabled)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Text == text)
                {
                    c.Enabled = enabled;
                    return true;
                }
                if (SetButtonStateByText(c, text, enabled))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Shows a long result text of a job in its own window.
        /// </summary>
        private void ShowContent(string content)
        {
            using (DraneTro.Frm.aFormText f = new DraneTro.Frm.aFormText())
            {
                f.Content = content;
                f.ShowDialog(this);
            }
        }

        /// <summary>
        /// The label of a city type (nType of the profile's city list) in the login summary.
        /// </summary>
        private string getCityType(int type)
        {
            return string.Format("类型{0}", type);
        }
        #endregion

        #region 任务表格
        /// <summary>
        /// A click on a button cell: the delete column removes the task, the settings and status
        /// columns go to NavClik with the column's bound name.
        /// </summary>
        private void dgvNav_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            DataGridViewColumn col = dgvNav.Columns[e.ColumnIndex];
            DataGridViewDisableButtonCell dcell = dgvNav.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewDisableButtonCell;
            if (dcell != null && !dcell.Enabled)
                return;
            DataRowView drv = dgvNav.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (drv == null)
                return;
            if (col.DataPropertyName == XmlRootNav.NAV_DEL_COL)
            {
                AutoType at = (AutoType)AP.INT(drv.Row[XmlRootNav.NAV_AT_COL]);
                if (MessageBox.Show(string.Format("确定删除定时任务[{0}]吗?", at), "删除", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                deleteThreadProcess(at);
                return;
            }
            if (col is DataGridViewButtonColumn)
                NavClik(drv.Row, col.DataPropertyName);
        }

        /// <summary>
        /// A ticked or cleared 启用 box goes to the table at once.
        /// </summary>
        private void dgvNav_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvNav.IsCurrentCellDirty && dgvNav.CurrentCell is DataGridViewCheckBoxCell)
                dgvNav.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// The task column holds the type id and shows the type's name.
        /// </summary>
        private void dgvNav_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0 && e.Value != null && e.Value != DBNull.Value)
            {
                e.Value = ((AutoType)AP.INT(e.Value)).ToString();
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// 任务设置 opens the settings of the selected row's task.
        /// </summary>
        private void dgvNav_SelectionChanged(object sender, EventArgs e)
        {
            DataRowView drv = dgvNav.CurrentRow == null ? null : dgvNav.CurrentRow.DataBoundItem as DataRowView;
            btnTaskConfig.Tag = drv == null ? null : (object)AP.INT(drv.Row[XmlRootNav.NAV_AT_COL]);
        }

        private void cmsNavEdit_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            createEnum(gt);
        }

        /// <summary>
        /// "增加定时器:X" adds the task X (its Tag is the type's value).
        /// </summary>
        private void cmsNavEdit_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null || AP.INT(e.ClickedItem.Tag) <= 0)
                return;
            cmsNavEdit.Close();
            CreateNewThreadProcess((AutoType)AP.INT(e.ClickedItem.Tag), false, "");
            createEnum(gt);
        }

        private void linkad_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = (sender as LinkLabel).Tag as string;
            if (string.IsNullOrEmpty(url))
                return;
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
