/*
 * Keeps one settings string per automated task in memory and mirrors it to a file named after the
 * task's enum number under gamePath. That file's single line holds the task's delay number,
 * a comma and its settings. gameConfigLoad reads every enabled task's file: it refreshes the
 * matching MyAutoThread and flags it with IsModify, or it creates a new thread; it then updates
 * the display on the UI thread. The thread-side save helpers check that flag, and a save that
 * finds it set only clears it, so the first save after a load leaves the file untouched. The login
 * handler copies the dialog's choices into the control's fields and rebuilds the browser, while
 * the button helpers find a task's row by its AT column and update the matching grid button.
 */
#region  * using ÇéÔØÃüÃû¿Õ¼ä
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using DraneTro.Frm;
using ccn = DraneTro.Command.CommandToClientName;
using rob = DraneTro.rObjects;
#endregion

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
       #region protected methods
       /// <summary>
       /// The row index found in navTable is used directly on dgvNav, so both must list tasks in
       /// the same order. The STATUS column is located by its bound property name rather than a
       /// fixed index. Any exception, such as a failed cell cast, is swallowed and the button stays
       /// as it was.
       /// </summary>
       void ButtonDisabled(rObjects.AutoType at)
       {
           int at_i = (int)at;
           if (navTable == null) return;
           try
           {
               lock (navTable)
               {
                   for (int i = 0; i < navTable.Rows.Count; i++)
                   {
                       if (AP.INT(navTable.Rows[i][XmlRootNav.NAV_AT_COL]) == at_i)
                       {
                           lock (dgvNav)
                           {
                               for (int j = 0; j < dgvNav.Columns.Count; j++)
                               {
                                   if (dgvNav.Columns[j].DataPropertyName == XmlRootNav.NAV_STATUS_COL)
                                   {
                                       DataGridViewDisableButtonCell btn = (DataGridViewDisableButtonCell)dgvNav.Rows[i].Cells[j];
                                       btn.Enabled = false;
                                       break;
                                   }
                               }
                           }
                           break;
                       }
                   }

               }
           }
           catch { }

       }
       /// <summary>
       /// Writes AUTO or STOP into the row's STATUS field, colours the button green or red and
       /// re-enables it. This uses the fixed column index 3, and nothing happens when no row
       /// carries the task's AT value.
       /// </summary>
       void checkThreadCtrolBtnState(rObjects.AutoType at, bool threadIsRun)
       {
           int at_i = (int)at;
           if (navTable == null) return;
           try
           {
               lock (navTable)
               {
                   bool notFind = true;
                   for (int i = 0; i < navTable.Rows.Count; i++)
                   {

                       notFind = AP.INT(navTable.Rows[i][XmlRootNav.NAV_AT_COL]) != at_i;
                       if (notFind)
                           continue;
                       navTable.Rows[i][XmlRootNav.NAV_STATUS_COL] = threadIsRun ? "AUTO" : "STOP";
                       DataGridViewDisableButtonCell btn = (DataGridViewDisableButtonCell)dgvNav.Rows[i].Cells[3];
                       btn.Style.BackColor = threadIsRun ? System.Drawing.Color.Green : System.Drawing.Color.Red;
                       btn.Enabled = true;
                       break;
                   }
                   
               }
           }
           catch { }

       }

       /// <summary>
       /// Returns an empty string when no thread exists for the task.
       /// </summary>
       string getCommandStr(rObjects.AutoType at)
       {
           string cmdStr = "";
           MyAutoThread f = mainHashTable.Find(delegate(MyAutoThread e) { return e.AT == at; });
           if (f != null)
               cmdStr = f.ConfigString;

           return cmdStr;
       }

       /// <summary>
       /// Returns null when no thread exists for the task.
       /// </summary>
       MyAutoThread getMAT(rObjects.AutoType at)
       {
           MyAutoThread h = null;
           MyAutoThread f = mainHashTable.Find(delegate(MyAutoThread e) { return e.AT == at; });

           h = f;
           return h;

       }

       /// <summary>
       /// A task with no thread is ignored silently.
       /// </summary>
       void saveCommandStr(rObjects.AutoType at, string cmdStr)
       {
           MyAutoThread f = mainHashTable.Find(delegate(MyAutoThread e) { return e.AT == at; });
           if (f == null) return;
           f.ConfigString = cmdStr;
       }

       /// <summary>
       /// The dialog is prefilled from the current fields, and nothing changes unless the user
       /// confirms with OK.
       /// </summary>
       private void btLoginGame_Click(object sender, EventArgs e)
       {
           using (GameLoginFrm f = new GameLoginFrm())
           {
               f.UserUrl = gameUrl;
               f.UserPassport = passport;
               f.UserPassword = password;
               f.UserAutoLogin = isAutoLogin;
               f.GT = gt;
               if (f.ShowDialog(this) == DialogResult.OK)
               {
                   // When already online, the current configuration is saved before the fields are
                   // overwritten with the new account and server.
                   bool Con = !IsOnLine;
                   if (!Con)
                       OnlineConfigSave();
                   gt = f.GT;
                   host = f.UserGameHost;
                   hostIP = f.UserGameHostIP;
                   passport = f.UserPassport;
                   password = f.UserPassword;
                   gameUrl = f.UserUrl;
                   notView = f.UserNoView;
                   configLoadBeforeStart = f.UserConfigAutoLoad;
                   isAutoLogin = f.UserAutoLogin;
                   // Switches to the second tab before the browser is created with the new display
                   // choice.
                   tabControl1.SelectedIndex = 1;
                   CreateWebBrowser(notView, isAutoLogin);
               }
           }

       }

       /// <summary>
       /// OnlineConfigSave runs only when online and the user answers Yes to the confirmation.
       /// </summary>
       private void button37_Click(object sender, EventArgs e)
       {
           bool Con = false;

           Con = IsOnLine;
           if (!Con) return;
           Con = MessageBox.Show(ccn.BeforeCloseQues, ccn.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes;
           if (Con) return;
           OnlineConfigSave();
       }


       #endregion

       #region public method

       void saveCommandToFile(string savePath, rObjects.AutoType at, string commandStr)
       {
           // savePath is concatenated as-is, so it must end with a directory separator; a task
           // with value 3 under a directory ending in a separator gives that directory plus
           // "3.ini".
           string commandPath = savePath + String.Format("{0}.ini", (int)at);
           saveCommandToFile(commandPath, commandStr);
       }

       void saveCommandToFile(string savePath, string commandStr)
       {
           // FileMode.Create truncates any existing file, so each save replaces the whole content
           // with one UTF-8 line.
           using (FileStream fs = new FileStream(savePath, FileMode.Create))
           {
               using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
               {
                   sw.WriteLine(commandStr);
                   sw.Flush();
               }
           }
       }

       /// <summary>
       /// Only the first line is read; a missing file, a read error or an empty file all yield an
       /// empty string.
       /// </summary>
       string getCommandFromFile(string savePath)
       {

           try
           {
               string text = "";
               using (StreamReader sr = new StreamReader(savePath, Encoding.UTF8))
               {
                   text = sr.ReadLine();
                }
               return (text == null) ? "" : text;
           }
           catch
           {
               return "";
           }
       }

       /// <summary>
       /// Updates memory and file together under the thread's SyncRoot. The delay number is
       /// prepended with a comma, so delay 5 and settings "abc" are stored as "5,abc". Unlike
       /// the other save paths, this ignores IsModify.
       /// </summary>
       void savePrivateCommand(rObjects.AutoType at, String commandStr)
       {
           MyAutoThread f = mainHashTable.Find(delegate(MyAutoThread e) { return e.AT == at; });
           lock (f.SyncRoot)
           {
               saveCommandStr(at, commandStr);
               String saveString = gamePath;
               rObjects.AutoType saveat = at;
               int DelayNumer = f.DelayNumber;
               saveCommandToFile(saveString, saveat, DelayNumer.ToString() + "," + commandStr);
           }
       }

       /// <summary>
       /// Reading clears IsModify, so the next saveThreadPrivateCommand for this thread will write
       /// instead of skipping.
       /// </summary>
       string getThreadPrivateCommand(MyAutoThread f)
       {
           lock (f.SyncRoot)
           {
               if (f.IsModify)
               {
                   f.IsModify = false;
               }
               return f.ConfigString;
           }
       }

       void saveThreadPrivateCommand(MyAutoThread f, String commandStr)
       {
           lock (f.SyncRoot)
           {
               // Right after a load the flag is set, so this call only clears it and returns, and
               // both memory and file keep the loaded settings.
               if (f.IsModify)
               {
                   f.IsModify = false;
                   return;
               }
               f.ConfigString = commandStr;
               String saveString = gamePath;
               rObjects.AutoType saveat = f.AT;
               int DelayNumer = f.DelayNumber;
               saveCommandToFile(saveString, saveat, DelayNumer.ToString() + "," + commandStr);

           }

       }

       /// <summary>
       /// Same behaviour as the overload above, but the thread is looked up by task and an unknown
       /// task is ignored.
       /// </summary>
       void saveThreadPrivateCommand(rObjects.AutoType at, String commandStr)
       {
           MyAutoThread mat = mainHashTable.Find(delegate(MyAutoThread e) { return e.AT == at; });
           if (mat == null)
               return;
           lock (mat.SyncRoot)
           {
               if (mat.IsModify)
               {
                   mat.IsModify = false;
               }
               else
               {
                   mat.ConfigString = commandStr;
                   String saveString = gamePath;
                   rObjects.AutoType saveat = at;
                   int DelayNumer = mat.DelayNumber;
                   saveCommandToFile(saveString, saveat, DelayNumer.ToString() + "," + commandStr);
               }

           }

       }

       /// <summary>
       /// Visits every AutoType value. A file is used only if it exists and PublicClass.EnabledType
       /// accepts the task for the current gt.
       /// </summary>
       void gameConfigLoad()
       {
           try
           {
               foreach (rObjects.AutoType s in Enum.GetValues(typeof(rObjects.AutoType)))
               {
                   string fileName = gamePath + String.Format("{0}.ini", (int)s);
                   if (File.Exists(fileName) && PublicClass.EnabledType(s, gt))
                   {
                       // Existing threads get the loaded text after it passes through
                       // CheckSacnConfig, and are flagged so that the next thread-side save does
                       // not overwrite it.
                       if (mainHashTable.Exists(item => item.AT == s))
                       {
                           String commandStr = getCommandFromFile(gamePath + String.Format("{0}.ini", (int)s));
                           lock (mainHashTable)
                           {
                               MyAutoThread mat = mainHashTable.Find(item => item.AT == s);
                               mat.IsModify = true;
                               mat.ConfigString = mat.CheckSacnConfig(commandStr);
                           }

                       }
                       else
                       {
                           // Tasks with a file but no thread yet are created through
                           // CreateNewThreadProcess instead.
                           CreateNewThreadProcess(s, true, "");
                       }

                   }
               }

               // Set before the display refresh, so it is already true even if a refresh below
               // throws.
               CommandIniOK = true;
               lock (mainHashTable)
               {
                   foreach (MyAutoThread mat in mainHashTable)
                   {
                       // Invoke blocks until markConfigState has run on the UI thread for each
                       // thread, with the OkFormat result of that thread's settings.
                       this.Invoke(new Action<DraneTro.rConfigs.FormatState, rObjects.AutoType>(markConfigState), OkFormat(mat.AT, mat.ConfigString), mat.AT);
                       
                   }
               }
           }
           catch (Exception e)
           {
               // Errors are reported through threadShow, not rethrown. Tasks processed before the
               // failure stay loaded.
               threadShow(Command.MessageType.Error, "´íÎó" + e.Message);

           }
       }

       /// <summary>
       /// Writes every thread's file whether or not it changed, clearing IsModify on each. Locks
       /// are taken in the order mainHashTable first, then each thread's SyncRoot.
       /// </summary>
       void gameConfigSave()
       {
           try
           {
               lock (mainHashTable)
               {

                   foreach (MyAutoThread mat in mainHashTable)
                   {
                       lock (mat.SyncRoot)
                       {
                           if (mat.IsModify)
                           {
                               mat.IsModify = false;
                           }
                           String saveString = gamePath;
                           rObjects.AutoType saveat = mat.AT;
                           int DelayNumer = mat.DelayNumber;
                           saveCommandToFile(saveString, saveat, DelayNumer.ToString() + "," + mat.ConfigString);

                       }

                   }

               }
           }
           catch (Exception e)
           {
               // A failure stops the loop, but files already written keep their new content.
               threadShow(Command.MessageType.Error, "±£´æÊ§°Ü:" + e.Message);
           }
       }


       #endregion
    }
}
