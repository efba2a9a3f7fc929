/*
 * Handles the task navigation grid: a click opens a task's configuration or starts and stops its
 * thread, cell painting colours the status columns, and the wait helpers let a running task pause
 * while watching for a halt. A clicked row's type id picks a thread from mainHashTable. The waits
 * poll IsOnLine and the thread's IsRun, and they call gameThreadStop as soon as either is false.
 * Task loops must check the true result of DelayWaitSecend and leave when they get it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using DraneTro;
using DraneTro.rObjects;
using DraneTro.rControls;
using X4vckRISblwYfhcLu1;
using DraneTro.Properties;

namespace DraneTro.rControls
{
  internal partial class GameControl : UserControl
  {
    private void NavClik(DataRow dr, string datapro)
    {
      GameControl.TaskTypeMatch faVar = new GameControl.TaskTypeMatch();
      if (dr == null)
        return;
      int typeId = AP.INT(dr[yMs8kGHnxK8u8PsnAJ.D75ygOBQH(31850)]);
      faVar.myat = (AutoType) typeId;
      if (datapro == yMs8kGHnxK8u8PsnAJ.D75ygOBQH(53878))
      {
        MyAutoThread myAutoThread = this.mainHashTable.Find(new Predicate<MyAutoThread>(faVar.IsTaskToConfigure));
        if (myAutoThread != null)
          this.CreateConfigFrm(myAutoThread.AT);
        return;
      }
      // Any action string other than the two checked here does nothing.
      if (datapro != yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33458))
        return;
      // Without premium level, only tasks that IsVipFunction reports as false can be toggled. All
      // other tasks get the message box.
      if (this.isVipLevel || !PublicClass.IsVipFunction(faVar.myat))
      {
        // This runs before the lookup, so it still takes effect when no thread matches.
        this.ButtonDisabled(faVar.myat);
        MyAutoThread myAutoThread = this.mainHashTable.Find(new Predicate<MyAutoThread>(faVar.IsTaskToSwitch));
        if (myAutoThread == null)
          return;
        if (this.IsOnLine && !myAutoThread.IsRun)
        {
          myAutoThread.Start();
          if (myAutoThread.Error == "")
            return;
          this.ShowMsg(Command.MessageType.Error, myAutoThread.ToString() + myAutoThread.Error);
        }
        // A stop, or a start that failed (a type with no worker), resets the button itself, since a
        // worker that Stop aborts never reports it. While offline, a click always stops the task,
        // even when the task was not running.
        myAutoThread.Stop();
        this.checkThreadCtrolBtnState(faVar.myat, false);
        return;
      }
      MessageBox.Show(yMs8kGHnxK8u8PsnAJ.D75ygOBQH(54062));
    }

    private void dgvNav_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      if (e.RowIndex < 0)
        return;
      if (e.ColumnIndex == 3)
      {
        // Only an exact match with the decoded string paints green. Any other value, including
        // null, paints red.
        if ((string) this.dgvNav.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == yMs8kGHnxK8u8PsnAJ.D75ygOBQH(2702))
          e.CellStyle.BackColor = Color.Green;
        else
          e.CellStyle.BackColor = Color.Red;
        return;
      }
      if (e.ColumnIndex == 2)
      {
        // The cast throws if this cell holds null rather than a bool.
        if ((bool) this.dgvNav.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)
          e.CellStyle.BackColor = Color.Green;
        else
          e.CellStyle.BackColor = Color.White;
        return;
      }
      if (e.ColumnIndex != 1)
        return;
      // Unlike the other columns, this sets the cell's own Style, so the colour stays on the cell.
      // A state not listed in the switch leaves the previous colour in place.
      if (this.dgvNav.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag == null)
      {
        this.dgvNav.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.DimGray;
        return;
      }
      DraneTro.rConfigs.FormatState formatState = (DraneTro.rConfigs.FormatState) this.dgvNav.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
      switch (formatState)
      {
        case DraneTro.rConfigs.FormatState.正常:
          this.dgvNav.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.Green;
          break;
        case DraneTro.rConfigs.FormatState.未知:
          this.dgvNav.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.DimGray;
          break;
        case DraneTro.rConfigs.FormatState.异常:
          this.dgvNav.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.Red;
          break;
      }
    }

    private bool DelayWaitSecend(GameControl.MyAutoThread mat)
    {
      return this.DelayWaitSecend(mat.DelayNumber, mat);
    }

    private bool DelayWaitSecend(int secend, GameControl.MyAutoThread mat)
    {
      // The first call only clears isFirst and never waits. It returns false if the task is
      // running; otherwise it stops the task and returns true.
      if (mat.isFirst)
      {
        mat.isFirst = false;
        if (mat.IsRun)
          return false;
        this.gameThreadStop(mat.AT);
        return true;
      }
      // A zero or negative wait checks only IsRun, not IsOnLine. If the task is still running, it
      // falls through the empty loop and returns false.
      if (secend <= 0)
      {
        System.Threading.Thread.Sleep(1);
        if (!mat.IsRun)
        {
          this.gameThreadStop(mat.AT);
          return true;
        }
      }
      // For example, with secend 3 and the link lost after the first second, the loop sleeps 1 s,
      // then stops the task, sleeps 2 s and returns true.
      for (int num = 0; num < secend; ++num)
      {
        if (!this.IsOnLine || !mat.IsRun)
        {
          this.gameThreadStop(mat.AT);
          System.Threading.Thread.Sleep(2000);
          return true;
        }
        System.Threading.Thread.Sleep(1000);
      }
      return false;
    }

    /// <summary>
    /// Counts in 100 ms steps, so 5 waits up to half a second. It returns nothing, so the caller
    /// cannot tell whether a stop happened.
    /// </summary>
    private void DelayWaitMrcoSecend(int mrcosecend, GameControl.MyAutoThread mat)
    {
      for (int num = 0; num < mrcosecend; ++num)
      {
        if (!this.IsOnLine || !mat.IsRun)
        {
          this.gameThreadStop(mat.AT);
          return;
        }
        System.Threading.Thread.Sleep(100);
      }
    }

    private void EndThread(GameControl.MyAutoThread mat)
    {
      // IsRun is cleared first, so the wait's check finds it false and calls gameThreadStop for
      // this task.
      mat.IsRun = false;
      this.DelayWaitMrcoSecend(1, mat);
    }
  }
}
