/*
 * Holds the troop-dispatch settings, saves them as a positional JSON array and checks whether a
 * saved string can be read back. Each TroopDetail and CityResManager is serialized to its own JSON
 * string first, and those strings are nested in the outer array. TroopDetail also keeps a cursor,
 * lindex, that getWid advances on each call to rotate through the target positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro.rConfigs
{
	internal partial class ConfigTroopStart : ITreeView
	{
		public string selectWildStr;

		public int areaWildR;

		public int tiliMin;

		public bool firstWildGet;

		public bool AutoCheckForeler;

		public bool autoUpheros;

		public int reflashWild;

		public int wildMaxCount;

		public bool autoFulu;

		public string fuluFiler;

		public bool exceptShaoshu;

		public List<TroopDetail> TroopList;

		public List<CityResManager> ResouceCityList;

		public int wildCityfile;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryParse(object jsonStr, out ConfigTroopStart cwg)
		{
			try
			{
				cwg = new ConfigTroopStart((string)jsonStr);
				return true;
			}
			catch
			{
				cwg = null;
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FormatState OkFormat(object jsonStr)
		{
			return ((((string)jsonStr).Trim() != "") && TryParse(jsonStr, out ConfigTroopStart cwg)) ? FormatState.正常 : ((((string)jsonStr).Trim() == "") ? FormatState.未知 : FormatState.异常);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CreateTreeNodes(TreeNode tn)
		{
			TreeNode[] array = tn.Nodes.Find(ToString(), false);
			if (array == null)
			{
				TreeNode node = new TreeNode
				{
					Text = "卡封配置"
				};
				tn.Nodes.Add(node);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return "卡封配置";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ToJsonString()
		{
			return Serial.JsonSerialize(new object[]
			{
				selectWildStr,
				areaWildR,
				tiliMin,
				firstWildGet,
				AutoCheckForeler,
				autoUpheros,
				reflashWild,
				wildMaxCount,
				TroopList.Select(n => n.ToJsonString()).ToArray(),
				autoFulu,
				fuluFiler,
				exceptShaoshu,
				ResouceCityList.Select(n => n.ToJsonString()).ToArray()
			});
		}

		internal class TroopDetail
		{
			public bool Enabled;

			public int cid;

			public string canme;

			public int hid;

			public string hanme;

			public string tagCityStr;

			public int autoWild;

			public int autoWildlevel;

			public string troopStr;

			public string resouceStr;

			public bool junqi;

			public bool bengxi;

			public bool xigu;

			public int space;

			public int stopBeforEnd;

			public int type;

			public long lastwar;

			public int lindex;

			public long lastReflash;

			public bool zlAutoRpt;

			public int AddPoingType;

			public bool AutoHuiliang;

			public int datemark;

			public int autoWildlevelMax;

			public bool IsStopThenNoSolider;

			public string wildTypeStr;

			public bool jmjincan;

			public bool jmyydailao;

			public bool fastfitght;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				string text2;
				switch (autoWild)
				{
					case 0:
						text2 = "自动刷野";
						break;
					case 1:
						text2 = "自动卡精";
						break;
					case 2:
						text2 = "精灵优先";
						break;
					default:
						text2 = "未知";
						break;
				}
				string text4 = tagCityStr;
				if (tagCityStr.IndexOf("|") > 0)
				{
					text4 = tagCityStr.Substring(0, tagCityStr.IndexOf("|")) + "...";
				}
				return string.Format("{0}@{1} {2} | {3} | {4} | {5}{6}{7}{8} 弃{9} 停{10} | {11}", new object[]
				{
					Enabled ? "" : "[禁]",
					canme,
					hanme,
					text2,
					AP.GetSoliderStr(troopStr),
					text4,
					this.junqi ? "[军团]" : "",
					this.bengxi ? "[崩]" : "",
					this.xigu ? "[锡]" : "",
					this.space,
					this.stopBeforEnd,
					AP.getTroopType(type)
				});
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string ToJsonString()
			{
				return Serial.JsonSerialize(new object[]
				{
					this.Enabled,
					cid,
					canme,
					hid,
					hanme,
					tagCityStr,
					autoWild,
					autoWildlevel,
					troopStr,
					resouceStr,
					junqi,
					bengxi,
					xigu,
					space,
					stopBeforEnd,
					type,
					lastwar,
					lindex,
					lastReflash,
					zlAutoRpt,
					AddPoingType,
					AutoHuiliang,
					datemark,
					autoWildlevelMax,
					IsStopThenNoSolider,
					wildTypeStr,
					jmjincan,
					jmyydailao,
					fastfitght
				});
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public int getWid()
			{
				int result = 0;
				if (tagCityStr != "")
				{
					List<int> posationCids = AP.getPosationCids(tagCityStr);
					if (posationCids.Count > lindex)
					{
						result = posationCids[lindex++];
					}
					else
					{
						lindex = 0;
						if (posationCids.Count != 0)
						{
							result = posationCids[lindex++];
						}
					}
				}
				return result;
			}
		}

		internal class CityResManager
		{
			public int cid;

			public string canme;

			public int zzCount;

			public int wildres;

			public int foodcount;

			public int state;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				return string.Format("名称:{0}  {1}WMS  野锁:{2}  模式:{3}   锁粮{4}粮食:{5}", new object[]
				{
				canme,
				zzCount,
				AP.GetCityPos(wildres),
				((CityResManagerState)state).ToString(),
				AP.GetCityPos(cid),
				foodcount
				});
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string ToJsonString()
			{
				return Serial.JsonSerialize(new object[]
				{
				cid,
				canme,
				zzCount,
				wildres,
				foodcount,
				state
				});
			}
		}

		/// <summary>
		/// Declaration order fixes the values 0–3 stored in CityResManager.state.
		/// </summary>
		internal enum CityResManagerState
		{
			未存野,
			已存野,
			召回中,
			发送中
		}
	}
}
