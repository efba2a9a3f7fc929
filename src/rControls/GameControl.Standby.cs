/*
 * Keeps the automatic standby selection in step between an XML file and navTable, and wraps the
 * command object so each request carries sid and is checked against its reply. Loading reads a
 * comma-separated id list from the file's first cell and passes it to the UI thread, where every
 * row is cleared before matching rows are enabled. Saving reads the checkbox and id text on the UI
 * thread, writes one row and then unchecks the box. The global helpers copy their parameters into
 * an ArrayList, send it and succeed only when the reply echoes the request's names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Properties;

namespace DraneTro.rControls
{
	internal partial class GameControl : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void autoStartBit(List<int> statelist)
		{
			// Every row is cleared first, so ids missing from the list end up disabled, and a null
			// list leaves all rows disabled.
			SetAutoBit(-1, false);
			if (statelist == null)
			{
				return;
			}
			foreach (int atid in statelist)
			{
				SetAutoBit(atid, true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetAutoBit(int atid, bool isAutoStart)
		{
			// An id of zero or below resets the table: every row is disabled and no row is looked
			// up.
			if (atid <= 0)
			{
				lock (navTable)
				{
					for (int j = 0; j < navTable.Rows.Count; j++)
					{
						navTable.Rows[j]["enable"] = false;
					}
				}
			}
			else
			{
				lock (navTable)
				{
					for (int i = 0; i < navTable.Rows.Count; i++)
					{
						if (AP.INT(navTable.Rows[i][XmlRootNav.NAV_AT_COL]) == atid)
						{
							navTable.Rows[i]["enable"] = true;
							// Only the first row with a matching actionid is enabled, and later
							// rows with the same id are left unchanged.
							break;
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void gameConfigAutoIni()
		{
			if (gamePath == "")
			{
				return;
			}
			string fileName = gamePath + "/gameConfig/autobit.xml";
			try
			{
				DataSet ds = ClassXml.DataSetLoadFormXml(fileName);
				List<int> list = new List<int>();
				if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					// Only the first cell of the first table is read. Empty pieces are dropped, so
					// "3,,5," gives 3 and 5.
					string s = AP.STR(ds.Tables[0].Rows[0][0]);
					foreach (string str in from x in s.Split(new char[]
					{
						','
					}).ToList<string>()
					where x != ""
					select x)
					{
						list.Add(AP.INT(str));
					}
				}
				// The file may be read off the UI thread, so the list is marshalled with Invoke,
				// which is skipped once the control is disposed.
				if (!IsDisposed)
				{
					Invoke(new Action<List<int>>(autoStartBit), new object[]
					{
						list
					});
				}
				Thread.Sleep(1000);
			}
			catch (Exception ex)
			{
				threadShow(MessageType.Error, "读取自动站立配置文件出现错误：" + ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void gameConfigAutoSave()
		{
			if (gamePath == "")
			{
				return;
			}
			string fileName = gamePath + "/gameConfig/autobit.xml";
			try
			{
				// The controls are read on the UI thread. The result is the id text only while the
				// box is checked; otherwise an empty string is saved, which loads back as an empty
				// list.
				object result = Invoke(new Func<string>(delegate()
				{
					if (isOnlineAuto.Checked)
					{
						return online_atid.Text;
					}
					return "";
				}));
				// One table with one string column and one row, which is the first cell that
				// gameConfigAutoIni reads.
				DataSet ds = new DataSet();
				DataTable table = new DataTable("home bit");
				table.Columns.Add("bit", typeof(string));
				DataRow row = table.NewRow();
				row[0] = (result as string);
				table.Rows.Add(row);
				ds.Tables.Add(table);
				ClassXml.DataSetSaveToXml(ds, fileName);
				if (!IsDisposed)
				{
					Invoke(new Action(delegate()
					{
						isOnlineAuto.Checked = false;
					}));
				}
			}
			catch (Exception ex)
			{
				threadShow(MessageType.Error, "保存自动站立配置文件出现错误：" + ex.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public long getServerTime()
		{
			// Ticks are 100 ns units, so dividing by 10000 and then by 1000 gives whole seconds.
			// AP.BASE_TICKS is subtracted and timeoffset is added, so a timeoffset of 5 moves the
			// result five seconds later.
			return DateTime.Now.Ticks / 10000L / 1000L - AP.BASE_TICKS + (long)timeoffset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public long getServerTime(DateTime dt)
		{
			return dt.Ticks / 10000L / 1000L - AP.BASE_TICKS + (long)timeoffset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object sendGlobalCommand(string str1, string str2, object arg1)
		{
			// cmd is null until login, and each send throws a not-logged-in message in that case.
			if (cmd == null)
			{
				throw new Exception("未成功登录游戏，不能发送消息");
			}
			return cmd.sendGlobalCommand(str1, str2, arg1, false, sid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object sendDialogCommand(string arg1, object arg2, object arg3, object arg4, object arg5, bool arg6, int vcid)
		{
			if (cmd == null)
			{
				throw new Exception("未成功登录游戏，不能发送消息");
			}
			return cmd.sendDialogCommand(arg1, arg2, arg3, arg4, arg5, arg6, vcid, sid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object sendCityCommand(int index, int cid)
		{
			if (cmd == null)
			{
				throw new Exception("未成功登录游戏，不能发送消息");
			}
			return cmd.sendCityCommand(index, cid, sid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool sendGlobalCommand1(string bodyname, string paraName, out object result, out string err, params object[] paras)
		{
			bool flag = false;
			err = "";
			result = null;
			string text = "";
			string responseParaName = "";
			ArrayList arrayList = new ArrayList();
			if (paras != null)
			{
				for (int i = 0; i < paras.Length; i++)
				{
					object obj = paras[i];
					arrayList.Add(obj);
				}
			}
			object response = sendGlobalCommand(bodyname, paraName, arrayList);
			// Success needs a parsed reply whose body and parameter names both equal the
			// request's. A parsed reply for another request gets the mismatch message.
			if (AP.IsCommandGlobal(response, out text, out responseParaName, out result, out err) && text == bodyname && responseParaName == paraName)
			{
				flag = true;
			}
			else if (err == "")
			{
				err = string.Format("服务器返回与请求的不一致：Request.{0}.{1}", bodyname, paraName);
			}
			else if (err == "服务器返回形式不一致" || err == "服务器返回内容不确定")
			{
				// For the two malformed-reply errors, online settings are saved, but only while
				// online.
				if (IsOnLine)
				{
					OnlineConfigSave();
				}
			}
			return flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool sendGlobalCommand1(Command1 mycommand, string bodyname, string paraName, out object result, out string err, params object[] paras)
		{
			bool flag = false;
			err = "";
			result = null;
			string text = "";
			string responseParaName = "";
			ArrayList arrayList = new ArrayList();
			for (int i = 0; i < paras.Length; i++)
			{
				object obj = paras[i];
				arrayList.Add(obj);
			}
			// Sends through the given Command1 instead of cmd, with the same sid and the same
			// reply check.
			object response = mycommand.sendGlobalCommand(bodyname, paraName, arrayList, false, sid);
			if (AP.IsCommandGlobal(response, out text, out responseParaName, out result, out err) && text == bodyname && responseParaName == paraName)
			{
				flag = true;
			}
			else if (err == "")
			{
				err = string.Format("服务器返回与请求的不一致：Request.{0}.{1}", bodyname, paraName);
			}
			else if (err == "服务器返回形式不一致" || err == "服务器返回内容不确定")
			{
				if (IsOnLine)
				{
					OnlineConfigSave();
				}
			}
			return flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool sendGlobalCommand1(string bodyname, string paraName, params object[] paras)
		{
			object result = null;
			string text = "";
			// Discards the result and error text and returns only whether the reply matched.
			return sendGlobalCommand1(bodyname, paraName, out result, out text, paras);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool sendGlobalCommand1(string bodyname, string paraName, out object result, params object[] paras)
		{
			string text = "";
			// Keeps the result but discards the error text.
			return sendGlobalCommand1(bodyname, paraName, out result, out text, paras);
		}
	}
}
