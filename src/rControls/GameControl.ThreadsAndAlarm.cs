/*
 * Runs each automated task on its own background thread and plays an alarm wave file. A task
 * thread takes its check interval either from the number before the first comma of its config
 * string or from a per-task default. It stops by clearing a run flag, waiting briefly, then
 * aborting. The alarm sounds only while an enemy or allied list is non-empty and any snooze time
 * has passed.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DraneTro.rObjects;
using DraneTro.rControls;
using DraneTro.rConfigs;

namespace DraneTro.rControls
{
	internal partial class GameControl : UserControl
	{
		internal partial class MyAutoThread
		{
			public string Error
			{
				get { return _error; }
			}

			/// <summary>
			/// Sets _DelayNumber and returns the rest of the config. For "300,abc" the delay
			/// becomes 300 and "abc" is returned, without the comma the writers put between them.
			/// If the text before the comma does not parse, the delay keeps its old value.
			/// </summary>
			public string CheckSacnConfig(string vconfig)
			{
				bool flag = vconfig != "" && vconfig.IndexOf(",") >= 0;
				// An empty string, or one with no comma, falls back to the default for the task
				// type and returns "". A type with no case here leaves the delay unchanged.
				if (!flag)
				{
					switch (AT)
					{
						case AutoType.自动出征:
							_DelayNumber = AD.SACN_ATTROOP;
							break;
						case AutoType.自动养兵:
							_DelayNumber = 1800;
							break;
						case AutoType.自动科技:
							_DelayNumber = AD.SACN_KEJI;
							break;
						case AutoType.自动建设:
							_DelayNumber = AD.SACN_BUILD;
							break;
						case AutoType.招募兵将:
							_DelayNumber = AD.SACN_INSOILDER;
							break;
						case AutoType.报警设置:
							_DelayNumber = AD.SACN_WARING;
							break;
						case AutoType.任务设置:
							_DelayNumber = 120;
							break;
						case AutoType.自动内政:
							_DelayNumber = 930;
							break;
						case AutoType.自动强化:
							_DelayNumber = 20;
							break;
						case AutoType.剧情战场:
							_DelayNumber = AD.SACN_WARBOOK;
							break;
						case AutoType.据点战场:
							_DelayNumber = 900;
							break;
						case AutoType.占领采集:
							_DelayNumber = 60;
							break;
						case AutoType.烽火征途:
							_DelayNumber = 120;
							break;
						case AutoType.自动赤壁:
							_DelayNumber = 120;
							break;
						case AutoType.自动历练:
							_DelayNumber = 1800;
							break;
						case AutoType.战斗指挥:
							_DelayNumber = 2;
							break;
						case AutoType.快速过关:
							_DelayNumber = 120;
							break;
					}
					return "";
				}
				int i = vconfig.IndexOf(",");
				string text = vconfig.Substring(0, i);
				int num2;
				flag = int.TryParse(text, out num2);
				if (flag)
				{
					_DelayNumber = num2;
				}
				return vconfig.Substring(i + 1);
			}

			public void Start()
			{
				// Stopping first means a second Start never leaves an earlier thread running
				// alongside the new one.
				Stop();
				try
				{
					_error = "";
					_isRun = true;
					isFirst = true;
					_mythread = new Thread(_pts);
					_mythread.Name = _at.ToString();
					_mythread.IsBackground = true;
					// The instance passes itself as the thread argument. Any exception goes to
					// Error rather than to the caller.
					_mythread.Start(this);
				}
				catch (Exception ex)
				{
					_error = ex.Message;
				}
			}

			public void Stop()
			{
				_isRun = false;
				try
				{
					if (_mythread != null)
					{
						// Gives the thread about one second (10 × 100 ms) to see _isRun false and
						// exit before Abort is used.
						int i = 10;
						while (i > 0 && _mythread.IsAlive)
						{
							i--;
							System.Threading.Thread.Sleep(100);
						}
						if (i <= 0)
						{
							_mythread.Abort();
						}
						_mythread = null;
					}
				}
				catch (Exception ex)
				{
					_error = ex.Message;
				}
			}

			public override string ToString()
			{
				return string.Format("{0}线程", _at);
			}
		}

		private class WarnConfig
		{
			public List<int> EnemyList = new List<int>();

			public List<int> NionList = new List<int>();

			public string wavePath;

			[Flags]
			private enum PlaySoundFlags : int
			{
				SND_SYNC = 0x0000,
				SND_ASYNC = 0x0001,
				SND_NODEFAULT = 0x0002,
				SND_MEMORY = 0x0004,
				SND_LOOP = 0x0008,
				SND_NOSTOP = 0x0010,
				SND_NOWAIT = 0x00002000,
				SND_ALIAS = 0x00010000,
				SND_ALIAS_ID = 0x00110000,
				SND_FILENAME = 0x00020000,
				SND_RESOURCE = 0x00040004,
			}

			[DllImport("winmm", EntryPoint = "PlaySound")]
			private static extern bool PlaySound(string szSound, IntPtr hMod,
			   PlaySoundFlags flags);

			public DateTime start;

			/// <summary>
			/// Snoozes alarms for the given number of minutes, as checked by CanWarn.
			/// </summary>
			public void setDelay(int minute)
			{
				start = DateTime.Now.AddMinutes(minute);
			}

			public bool CanWarn
			{
				get
				{
					return start <= DateTime.Now;
				}
			}

			public void WarnStop()
			{
				// Emptying both lists keeps later WarnStart calls silent until new entries are
				// added.
				EnemyList.Clear();
				NionList.Clear();
			}

			public void WarnStart()
			{
				if (!CanWarn) return;
				if (wavePath == "") return;
				try
				{
					bool b;
					b = EnemyList.Count > 0 || NionList.Count > 0;
					// SND_ASYNC returns at once, so the calling thread is not held while the sound
					// plays.
					if (b) PlaySound(wavePath, System.IntPtr.Zero, PlaySoundFlags.SND_FILENAME | PlaySoundFlags.SND_ASYNC);
				}
				catch { }
			}
		}
	}
}
