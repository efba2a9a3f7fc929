/*
 * Wraps two server commands, UseItem and doEmbed, through sendGlobalCommand1, and manages per-task
 * settings dialogs and worker threads keyed by AutoType. CreateConfigFrm keeps at most one dialog
 * open in currentConfigFrm and reuses it for the same type. checkAutoButnState validates the
 * matching thread's ConfigString through OkFormat and colours that task's row in dgvNav.
 * StartThread and SetStopFlag look threads up in mainHashTable by ConfigFrmType. btnChangeState
 * flips IsAllThreadStop and starts or stops every thread, wrapping the work in calls marshalled to
 * the UI thread.
 */
using System;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using FluorineFx;
using DraneTro.Frm;
using DraneTro.rConfigs;
using DraneTro.rObjects;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ;
namespace DraneTro.rControls
{
	internal partial class GameControl : UserControl
	{
		/// <summary>
		/// Uses item gid on city cityid at building slot bdx, bdy, bid, with cityid sent twice.
		/// Success means the send succeeded and, unless gt is gameType.xrxsg, that the reply is an
		/// object array whose first element is an ASObject.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool useTypeGoods(int fasttype, int cityid, int bdx, int bdy, int bid, int gid, out string err)
		{
			object result = null;
			err = "";
			bool r;
			if (gt == gameType.xrxsg)
			{
				// The fifth argument is 1 when bid is above 4 and 0 otherwise: bid 5 gives 1, bid
				// 4 gives 0. The other branch sends the same test as a bool.
				int num = (bid > 4) ? 1 : 0;
				r = sendGlobalCommand1("UseItem", "utu", out result, out err, new object[8]
				{
					fasttype,
					gid.ToString(),
					cityid,
					cityid,
					num,
					bdx,
					bdy,
					bid
				});
			}
			else
			{
				r = sendGlobalCommand1("UseItem", "utu", out result, out err, new object[8]
				{
					fasttype,
					gid.ToString(),
					cityid,
					cityid,
					bid > 4,
					bdx,
					bdy,
					bid
				});
			}
			// A failed send keeps the err text already set by sendGlobalCommand1.
			if (!r)
			{
				return false;
			}
			// When gt is gameType.xrxsg, the reply is never inspected.
			if (gt == gameType.xrxsg)
			{
				return true;
			}
			object[] list = result as object[];
			if (list != null && list.Length >= 1 && list[0] is ASObject)
			{
				return true;
			}
			// Any other reply shape, including null or an empty array, is reported with a
			// localized message.
			err = LNG.CurLng.Get("GC_STR011");
			return false;
		}

		/// <summary>
		/// Sends doEmbed with arguments in the order mysid, hollIndex, gid, which differs from the
		/// parameter order. The result is only the send status, and the reply object is discarded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool doEmbed(int hollIndex, int mysid, int gid, out string err)
		{
			err = "";
			object result;
			return sendGlobalCommand1("doEmbed", "utu", out result, out err, new object[] { mysid, hollIndex, gid });
		}

		/// <summary>
		/// Passes a task's config string to the static OkFormat of that task's config class. A type
		/// without a case, or any exception thrown while parsing, yields 未知, so callers always get
		/// a state back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private FormatState OkFormat(AutoType at, string cmdStr)
		{
			FormatState formatState;
			try
			{
				switch (at)
				{
				case AutoType.烽火征途:
					formatState = ConfigFenghuo.OkFormat(cmdStr);
					break;
				case AutoType.自动养兵:
					formatState = ConfigTroopSpring.OkFormat(cmdStr);
					break;
				case AutoType.自动强化:
					formatState = ConfigQiangHua.OkFormat(cmdStr);
					break;
				case AutoType.自动出征:
					formatState = ConfigTroopStart.OkFormat(cmdStr);
					break;
				case AutoType.报警设置:
					formatState = ConfigWarning.OkFormat(cmdStr);
					break;
				case AutoType.自动建设:
					formatState = ConfigBuild.OkFormat(cmdStr);
					break;
				case AutoType.占领采集:
					formatState = ConfigWildGet.OkFormat(cmdStr);
					break;
				case AutoType.战斗指挥:
					formatState = ConfigWarOpration.OkFormat(cmdStr);
					break;
				case AutoType.招募兵将:
					formatState = ConfigHeroSoilder.OkFormat(cmdStr);
					break;
				case AutoType.自动赤壁:
					formatState = ConfigChibi.OkFormat(cmdStr);
					break;
				case AutoType.自动内政:
					formatState = ConfigInterior.OkFormat(cmdStr);
					break;
				case AutoType.剧情战场:
					formatState = ConfigWarBook.OkFormat(cmdStr);
					break;
				case AutoType.自动历练:
					formatState = ConfigAutoUp.OkFormat(cmdStr);
					break;
				case AutoType.自动科技:
					formatState = ConfigTechnology.OkFormat(cmdStr);
					break;
				case AutoType.快速过关:
					formatState = ConfigFastFight.OkFormat(cmdStr);
					break;
				case AutoType.据点战场:
					formatState = ConfigWarPoint.OkFormat(cmdStr);
					break;
				case AutoType.任务设置:
					formatState = ConfigTasking.OkFormat(cmdStr);
					break;
				default:
					formatState = FormatState.未知;
					break;
				}
			}
			catch (Exception)
			{
				formatState = FormatState.未知;
			}
			return formatState;
		}

		/// <summary>
		/// If the open dialog is for the same type, it is refilled from the thread's DelayNumber
		/// and ConfigString and returned. Otherwise it is closed and a new dialog is built for the
		/// type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IConfig CreateConfigFrm(AutoType at)
		{
			IConfig configFrm = null;
			MyAutoThread myAutoThread = getMAT(at);
			if (currentConfigFrm != null && !(currentConfigFrm as aConfigDialog).IsDisposed)
			{
				if (currentConfigFrm.AT == at)
				{
					if (myAutoThread != null)
					{
						(currentConfigFrm as aConfigDialog).DelayNumerValue = myAutoThread.DelayNumber;
						currentConfigFrm.ConfigShow(this, myAutoThread.ConfigString);
						(currentConfigFrm as Form).Focus();
					}
					else
					{
						currentConfigFrm.ConfigShow(this, "");
					}
					return currentConfigFrm;
				}
				// For a type with no case below, the old dialog is already closed at this point,
				// null is returned, and currentConfigFrm still refers to the closed dialog.
				currentConfigFrm.ConfigClose();
			}
			switch (at)
			{
			case AutoType.据点战场:
				configFrm = new ConfigFrmWarPoint();
				break;
			case AutoType.快速过关:
				configFrm = new ConfigFrmFastFitght();
				break;
			case AutoType.占领采集:
				configFrm = new ConfigFrmWildGet();
				break;
			case AutoType.任务设置:
				configFrm = new ConfigFrmTasking();
				break;
			case AutoType.自动养兵:
				configFrm = new ConfigFrmTroopSpring();
				break;
			case AutoType.战斗指挥:
				configFrm = new ConfigFrmWarOpration();
				break;
			case AutoType.自动出征:
				configFrm = new ConfigFrmTroopStart();
				break;
			case AutoType.自动科技:
				configFrm = new ConfigFrmTechnology();
				break;
			case AutoType.剧情战场:
				configFrm = new ConfigFrmWarBook();
				break;
			case AutoType.自动内政:
				configFrm = new ConfigFrmInterior();
				break;
			case AutoType.招募兵将:
				configFrm = new ConfigFrmHeroSoilder();
				break;
			case AutoType.报警设置:
				configFrm = new ConfigFrmWarning();
				break;
			case AutoType.自动建设:
				configFrm = new ConfigFrmBuild();
				break;
			case AutoType.自动历练:
				configFrm = new ConfigFrmAutoUp();
				break;
			case AutoType.烽火征途:
				configFrm = new ConfigFrmFengHuo();
				break;
			case AutoType.自动强化:
				configFrm = new ConfigFrmQiangHua();
				break;
			case AutoType.自动赤壁:
				configFrm = new ConfigFrmChibi();
				break;
			}
			if (configFrm == null)
			{
				return null;
			}
			currentConfigFrm = configFrm;
			// OnConfigSaved is wired only when a thread exists for this type. A dialog opened
			// without one shows an empty config string, and saving it raises no
			// ConfigFrm_ConfigElpsed.
			if (myAutoThread != null)
			{
				(currentConfigFrm as aConfigDialog).DelayNumerValue = myAutoThread.DelayNumber;
				currentConfigFrm.ConfigShow(this, myAutoThread.ConfigString);
				configFrm.OnConfigSaved += ConfigFrm_ConfigElpsed;
			}
			else
			{
				currentConfigFrm.ConfigShow(this, "");
			}
			return configFrm;
		}

		/// <summary>
		/// Returns true only when the matching thread's config parses as 正常. The thread is found by
		/// ConfigFrmType, but the grid row is matched on its AT value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkAutoButnState(AutoType at)
		{
			MyAutoThread myAutoThread = mainHashTable.Find((MyAutoThread _) => _.ConfigFrmType == at);
			if (myAutoThread == null)
			{
				return false;
			}
			string cmdStrTmp = myAutoThread.ConfigString;
			FormatState info = OkFormat(at, cmdStrTmp);
			lock (navTable)
			{
				// The row index num from navTable is also used on dgvNav, so both must hold their
				// rows in the same order.
				for (int num = 0; num < navTable.Rows.Count; num++)
				{
					if (AP.INT(navTable.Rows[num][XmlRootNav.NAV_AT_COL]) != (int)myAutoThread.AT)
					{
						continue;
					}
					dgvNav.Rows[num].Cells[1].Tag = info;
					switch (info)
					{
					case FormatState.正常:
						dgvNav.Rows[num].Cells[1].Style.BackColor = System.Drawing.Color.Green;
						// Returning here leaves the lock early and skips the DoEvents and Update
						// calls below.
						return true;
					case FormatState.异常:
						dgvNav.Rows[num].Cells[1].Style.BackColor = System.Drawing.Color.Red;
						ShowMsg(Command.MessageType.Error, "乱用{" + at.ToString() + "}命令,配置串格式化错误:\n");
						break;
					case FormatState.未知:
						dgvNav.Rows[num].Cells[1].Style.BackColor = System.Drawing.Color.DimGray;
						ShowMsg(Command.MessageType.Warning, "乱用{" + at.ToString() + "修改属性,请重启rxsg,此处不能存在.");
						break;
					}
					break;
				}
			}
			// Pumps pending messages so the new cell colour and any message are repainted before
			// false is returned.
			Application.DoEvents();
			dgvNav.Update();
			return false;
		}

		/// <summary>
		/// Only clears IsRun. It neither waits for the thread nor reports a type that has no
		/// thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetStopFlag(AutoType o)
		{
			MyAutoThread myAutoThread = mainHashTable.Find((MyAutoThread _) => _.ConfigFrmType == o);
			if (myAutoThread == null)
			{
				return;
			}
			myAutoThread.IsRun = false;
		}

		/// <summary>
		/// Returns false when no thread is registered for the type; otherwise starts that thread
		/// and returns true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool StartThread(AutoType at)
		{
			MyAutoThread myAutoThread = mainHashTable.Find((MyAutoThread _) => _.ConfigFrmType == at);
			if (myAutoThread == null)
			{
				return false;
			}
			myAutoThread.Start();
			return true;
		}

		/// <summary>
		/// The flag is flipped before any threads are started or stopped, so the catch picks its
		/// message from the new state. The finally runs ams even after an exception, and both
		/// Invoke calls are skipped once the control is disposed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnChangeState(object state)
		{
			string text = "";
			try
			{
				try
				{
					if (!base.IsDisposed)
					{
						Invoke(new Action(amr));
					}
					IsAllThreadStop = !IsAllThreadStop;
					if (IsAllThreadStop)
					{
						StopAllThread();
					}
					else
					{
						StartAllThread();
					}
				}
				catch (Exception ex)
				{
					if (!IsAllThreadStop)
					{
						text = "开启所有线程时出错:";
					}
					else
					{
						text = D75ygOBQH(48130);
					}
					threadShow(Command.MessageType.Common, text + ex.Message);
				}
			}
			finally
			{
				if (!base.IsDisposed)
				{
					Invoke(new Action(ams));
				}
			}
		}
	}
}
