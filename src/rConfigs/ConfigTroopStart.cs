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

		public ConfigTroopStart()
		{
			selectWildStr = fuluFiler = "";
			TroopList = new List<TroopDetail>();
			ResouceCityList = new List<CityResManager>();
		}

		/// <summary>
		/// Reads the array ToJsonString writes; text of another shape throws.
		/// </summary>
		public ConfigTroopStart(string jsonStr)
		{
			object[] v = (object[])Serial.JsonDeserialize(jsonStr);
			selectWildStr = (string)v[0];
			areaWildR = Convert.ToInt32(v[1]);
			tiliMin = Convert.ToInt32(v[2]);
			firstWildGet = (bool)v[3];
			AutoCheckForeler = (bool)v[4];
			autoUpheros = (bool)v[5];
			reflashWild = Convert.ToInt32(v[6]);
			wildMaxCount = Convert.ToInt32(v[7]);
			TroopList = ((object[])v[8]).Select(n => new TroopDetail((string)n)).ToList();
			autoFulu = (bool)v[9];
			fuluFiler = (string)v[10];
			exceptShaoshu = (bool)v[11];
			ResouceCityList = ((object[])v[12]).Select(n => new CityResManager((string)n)).ToList();
		}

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
			if (array.Length == 0)
			{
				TreeNode node = new TreeNode
				{
					Name = ToString(),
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

			/// <summary>
			/// Read stationed troops before a pass, for ending a finished 征战; written after
			/// fastfitght.
			/// </summary>
			public bool canish;

			/// <summary>
			/// Use trick 10 on every marching army before a pass; written after canish.
			/// </summary>
			public bool exEndhuanclose;

			/// <summary>
			/// The troop is led by a hero, so the pass reads its city's heroes.
			/// </summary>
			public bool autoHero
			{
				get { return hid > 0; }
			}

			/// <summary>
			/// The first target city, which a troop moved out of a lost city does not move to.
			/// </summary>
			public int tagcid
			{
				get
				{
					List<int> cids = AP.getPosationCids(tagCityStr ?? "");
					return cids.Count > 0 ? cids[0] : 0;
				}
			}

			public TroopDetail()
			{
			}

			public TroopDetail(string jsonStr)
			{
				object[] v = (object[])Serial.JsonDeserialize(jsonStr);
				Enabled = (bool)v[0];
				cid = Convert.ToInt32(v[1]);
				canme = (string)v[2];
				hid = Convert.ToInt32(v[3]);
				hanme = (string)v[4];
				tagCityStr = (string)v[5];
				autoWild = Convert.ToInt32(v[6]);
				autoWildlevel = Convert.ToInt32(v[7]);
				troopStr = (string)v[8];
				resouceStr = (string)v[9];
				junqi = (bool)v[10];
				bengxi = (bool)v[11];
				xigu = (bool)v[12];
				space = Convert.ToInt32(v[13]);
				stopBeforEnd = Convert.ToInt32(v[14]);
				type = Convert.ToInt32(v[15]);
				lastwar = Convert.ToInt64(v[16]);
				lindex = Convert.ToInt32(v[17]);
				lastReflash = Convert.ToInt64(v[18]);
				zlAutoRpt = (bool)v[19];
				AddPoingType = Convert.ToInt32(v[20]);
				AutoHuiliang = (bool)v[21];
				datemark = Convert.ToInt32(v[22]);
				autoWildlevelMax = Convert.ToInt32(v[23]);
				IsStopThenNoSolider = (bool)v[24];
				wildTypeStr = (string)v[25];
				jmjincan = (bool)v[26];
				jmyydailao = (bool)v[27];
				fastfitght = (bool)v[28];
				if (v.Length > 30)
				{
					canish = (bool)v[29];
					exEndhuanclose = (bool)v[30];
				}
			}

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
					fastfitght,
					canish,
					exEndhuanclose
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

			public CityResManager()
			{
			}

			public CityResManager(string jsonStr)
			{
				object[] v = (object[])Serial.JsonDeserialize(jsonStr);
				cid = Convert.ToInt32(v[0]);
				canme = (string)v[1];
				zzCount = Convert.ToInt32(v[2]);
				wildres = Convert.ToInt32(v[3]);
				foodcount = Convert.ToInt32(v[4]);
				state = Convert.ToInt32(v[5]);
			}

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
