/*
 * Abandons chosen resource fields for the player's selected cities on a background thread,
 * reaching the UI thread through Invoke for button state and the settings dialog. For each chosen
 * city it keeps self-owned fields of four types, plus allied ones when GroupDrop is set, then for
 * each field it fetches the details, ends any gathering, recalls stationed troops and discards the
 * field. The button is re-enabled in finally whatever happens. A click handler queues a troop task
 * on the thread pool for online VIP users, and a filter returns soldier names for a fixed id
 * range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
	internal partial class GameControl : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OneKeyDropWild(object state)
		{
			string selectCityName = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49914);
			string text;
			try
			{
				if (base.IsDisposed)
				{
					return;
				}
				if (!base.IsDisposed)
				{
					base.Invoke(new Action<string, bool>(SetButtonState), new object[]
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49934),
						false
					});
				}
				text = "";
				List<rxcityi> list = this.getUserCities();
				// The dialog must be shown on the UI thread, so it goes through Invoke; a null
				// result means offline or not confirmed, and the method ends while finally still
				// re-enables the button.
				object obj = base.Invoke(new Func<List<rxcityi>, bOneKeyDropWild.DropWildConfig>(this.getOneKeyDropWildConfig), new object[]
				{
					list
				});
				if (obj == null)
				{
					return;
				}
				bOneKeyDropWild.DropWildConfig cib = (bOneKeyDropWild.DropWildConfig)obj;
				List<int> cids = AP.getCids(cib.Dropcitys);
				int num = 2;
				List<rxTroopInfo> list2 = null;
				ItemFiledDetil itemFiledDetil = null;
				foreach (int arg in cids)
				{
					// Messages name the city being worked on.
					selectCityName = list.Where(c => c.cid == arg).Select(c => c.name).FirstOrDefault() ?? selectCityName;
					List<ItemCityFiled> cityField = this.getCityField(arg);
					foreach (ItemCityFiled itemCityFiled in (from a in cityField
															where (a.fType == (FieldType)1 || a.fType == (FieldType)2 || a.fType == (FieldType)4 || a.fType == (FieldType)8) && (a.yType == CityFiledType.Self || (a.yType == (CityFiledType)3 && cib.GroupDrop))
															select a).ToList())
					{
						if (!IsOnLine)
						{
							return;
						}
						// Retries only while the error text equals one particular value; any other
						// error is shown as a warning and ends the retries. Each field has its own
						// two tries.
						num = 2;
						while (num > 0 && !this.getFieldDetail(itemCityFiled.wid, out list2, out itemFiledDetil, out text))
						{
							if (text != X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628))
							{
								threadShow(DraneTro.Command.MessageType.Warning, string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49404), selectCityName, text));
								break;
							}
							num--;
						}
						// Only an empty message lets the field be processed; discard is still
						// attempted even when a troop recall fails.
						if (text == "")
						{
							if (itemFiledDetil.troopid > 0)
							{
								gatherFieldEnd(itemFiledDetil.wid, out text);
							}
							foreach (rxTroopInfo rxTroopInfo in list2)
							{
								if (!this.callBackFieldTroop(rxTroopInfo.id, itemCityFiled.wid, out text))
								{
									threadShow(DraneTro.Command.MessageType.Error, selectCityName + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49954) + text);
								}
							}
							if (!this.discardField(arg, itemCityFiled.wid, out text))
							{
								threadShow(DraneTro.Command.MessageType.Error, selectCityName + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49972) + text);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				threadShow(DraneTro.Command.MessageType.Error, selectCityName + ex.Message);
			}
			finally
			{
				if (!base.IsDisposed)
				{
					base.Invoke(new Action<string, bool>(this.SetButtonState), new object[]
					{
						X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49934),
						true
					});
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bOneKeyDropWild.DropWildConfig getOneKeyDropWildConfig(List<rxcityi> rxcitys)
		{
			// Returning null here makes the caller stop just as if the dialog were cancelled.
			if (!IsOnLine)
			{
				return null;
			}
			bOneKeyDropWild oneKeyDropWild = new bOneKeyDropWild();
			try
			{
				oneKeyDropWild.savePath = gamePath;
				oneKeyDropWild.LoadCity(rxcitys);
				if (oneKeyDropWild.ShowDialog(this) == DialogResult.OK)
				{
					return oneKeyDropWild.cts;
				}
			}
			finally
			{
				// The dialog is disposed on every path, so cts is read before disposal.
				if (oneKeyDropWild != null)
				{
					oneKeyDropWild.Dispose();
				}
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnOneKeyPointTroop_Click(object sender, EventArgs e)
		{
			if (!this.IsOnLine)
			{
				return;
			}
			// Both checks must pass before the task is queued to run off the UI thread.
			if (!this.checkVIP())
			{
				return;
			}
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.OneKeyPointTroop));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Dictionary<int, string> GetSoldierNameMap()
		{
			Dictionary<int, string> dictionary = new Dictionary<int, string>();
			foreach (KeyValuePair<int, string> keyValuePair in this.soldierNameMap)
			{
				// Keeps keys of 12 or below and 45 through 50; for example, 3 and 47 stay, while
				// 13 and 51 are dropped.
				if (keyValuePair.Key <= 12 || (keyValuePair.Key >= 45 && keyValuePair.Key <= 50))
				{
					dictionary.Add(keyValuePair.Key, keyValuePair.Value);
				}
			}
			return dictionary;
		}
	}
}
