/*
 * Handles the game panel's task buttons and the stage-number arithmetic they use. getAutoType
 * reads a control flag from navTable while holding a monitor on that table. The all-control button
 * hands its Tag state to btnChangeState on a pool thread. A config button opens a dialog for its
 * AutoType; when the dialog reports back, the command goes into the matching mainHashTable entry
 * and to file, and the button state is refreshed. Stage numbers pack a stage and floor as
 * stage*100+floor.
 */
using DraneTro.Frm;
using DraneTro.rObjects;
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DraneTro.rControls
{
    /// <summary>
    /// 挂游戏界面
    /// </summary>
    internal partial class GameControl : UserControl
    {
        #region 获取是否可以控制

        private bool getAutoType(AutoType at)
        {
            int autoTypeValue = (int)at;
            bool canContrl = false;

            // Other code that edits navTable rows must lock the same table object, or this
            // enumeration can fail.
            Monitor.Enter(navTable);
            try
            {
                //查询导航表
                foreach (DataRow row in navTable.Rows)
                {
                    if ((int)row[XmlRootNav.NAV_AT_COL] == autoTypeValue)
                    {
                        // The first matching row wins; if no row matches, false is returned.
                        canContrl = (bool)row[XmlRootNav.NAV_ISCONTRL_COL];
                        break;
                    }
                }
            }
            finally
            {
                Monitor.Exit(navTable);
            }
            return canContrl;
        }

        #endregion

        #region btnAllContrl_Click

        private void btnAllContrl_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;
            // Disabled before queuing so another click cannot start a second state change while
            // the worker runs.
            btnAllContrl.Enabled = false;
            bool state = (bool)btnAllContrl.Tag;

            ThreadPool.QueueUserWorkItem(btnChangeState, state);
        }

        #endregion
        #region buttonConfig_Click

        //点击命令行
        private void buttonConfig_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            // Only buttons whose Tag holds an int AutoType value open a dialog.
            if (btn == null || !(btn.Tag is int ))
                return;

            bool isOnline = IsOnLine;
            if (!isOnline)
                return;
            AutoType type = (AutoType)((int)btn.Tag);

            string commandStr = getCommandStr(type);
            ///根据参数设置产生自动挂控制面板
            IConfig cfrm = CreateConfigFrm(type);
            if (cfrm == null) return;

            cfrm.ConfigShow(this, commandStr);
        }

        //配置框被关闭后调用的事件
        private void ConfigFrm_ConfigElpsed(AutoType at, string commandStr, bool isModifyDelay, int delayTime)
        {
            bool isOnline = IsOnLine;
            if (!isOnline) return;

            ///保存指令
            saveViewPrivateCommand(at, commandStr, isModifyDelay, delayTime);
            //按钮状态改变
            checkAutoButnState(at);
        }

        #endregion

        //保存指令
        private void saveViewPrivateCommand(AutoType at, string commandStr, bool isModifyDelay, int delayTime)
        {
            // With no game path, nothing is saved, not even in memory.
            if (gamePath == "") return;
            ///保存指令到hash表中
            MyAutoThread athread = mainHashTable.Find(avf =>
                    {
                        return avf.AutoType == at;
                    });
            if (athread == null) return;

            // Updating the fields and writing the file under SyncRoot keeps the delay and command
            // consistent for readers that lock it too.
            lock (athread.SyncRoot)
            {
                athread.IsModify = true;
                athread.ConfigString = commandStr;
                if (isModifyDelay) //需要修改延迟
                    athread.SetDelayNumber(delayTime);
                // The saved text is "delay,command": delay 5 and command "abc" give "5,abc".
                saveCommandToFile(gamePath, at, athread.DelayNumber + "," + athread.ConfigString);
            }
        }



        //计算关卡序号
        private  int CalceGuanKa(int curka, bool isadd)
        {
            int guan = curka/100;
            int lou = curka%100;
            if (isadd)
            {
                // Floors run 1 to 10: 305 up gives 306, 310 up gives 401.
                if (lou < 10)
                    lou ++;
                else
                {
                    guan ++;
                    lou = 1;
                }
            }
            else
            {
                //减少
                if (lou > 1)
                    lou--;
                else
                {
                    // 301 down gives 210; 101 down gives stage 0, clamped to 1, so 110.
                    guan--;
                    lou = 10;
                }
            }
            //检查越界
            if (guan == 0)
                guan = 1;
            return guan*100 + lou;
        }

        //根据关卡和楼层计算获得关卡楼层序号
        private int GetBatNo(int guan, int lou)
        {
            return (guan * 100) + lou;
        }

        ///根据序号拆分关卡楼层
        private void BatNo2Split(int battid, out int guan, out int lou)
        {
            // For example, 507 splits into 5 and 7; a value below 100 gets stage 1 but keeps its
            // remainder as the floor.
            guan = battid / 100;
            if (guan == 0)
                guan = 1;
            lou = battid % 100;
        }
    }
}
