/*
 * Holds the hero and troop-training options together with a list of per-city troop queue entries,
 * and writes both into JSON arrays ordered by position. TryParse builds an instance from text
 * through a constructor and turns any exception into false. OkFormat relies on TryParse to report
 * text as empty, normal or broken. CreateTreeNodes adds one child whose label is the same text
 * that ToString returns.
 */
using DraneTro;
using DraneTro.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace DraneTro.rConfigs
{
	internal partial class ConfigHeroSoilder : ITreeView
	{
		/// <summary>
		/// One queue entry pairing a city (cid, cname) with a soldier type (sid, sname), plus its
		/// per-queue count, hours and doubled-resource flag.
		/// </summary>
		internal class ItemSoilder
		{
			public int cid;

			public string cname;

			public int sid;

			public string sname;

			public int CountPerQueue;

			public int TotelHours;

			public bool isDoubledResouce;

			/// <summary>
			/// Soldier kind the recruiting pass tests (it takes kinds containing 兵 other than 练兵),
			/// the soldier id whose count must reach needMinCount, and the lowest barracks level,
			/// both as number text. Written after the first seven slots.
			/// </summary>
			public string type = "";

			public int typeid;

			public string needMinCount = "0";

			public string NeedLevel = "0";

			public ItemSoilder()
			{
			}

			public ItemSoilder(string jsonStr)
			{
				object[] v = (object[])Serial.JsonDeserialize(jsonStr);
				cid = Convert.ToInt32(v[0]);
				cname = (string)v[1];
				sid = Convert.ToInt32(v[2]);
				sname = (string)v[3];
				CountPerQueue = Convert.ToInt32(v[4]);
				TotelHours = Convert.ToInt32(v[5]);
				isDoubledResouce = (bool)v[6];
				if (v.Length > 10)
				{
					type = (string)v[7];
					typeid = Convert.ToInt32(v[8]);
					needMinCount = (string)v[9];
					NeedLevel = (string)v[10];
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				// Both names are padded to width 8 with PadRightEx so that listed entries line up.
				// The last slot gets its marker text only when isDoubledResouce is true and an
				// empty string otherwise.
				return string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(86800), PublicClass.PadRightEx(cname, 8, ' '), PublicClass.PadRightEx(sname, 8, ' '), CountPerQueue, TotelHours, isDoubledResouce ? X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(86870) : "");
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public string ToJsonString()
			{
				// Values are written by position rather than by name, so this index order is the
				// stored layout of each entry.
				object[] values = new object[11];
				values[0] = cid;
				values[1] = cname;
				values[2] = sid;
				values[3] = sname;
				values[4] = CountPerQueue;
				values[5] = TotelHours;
				values[6] = isDoubledResouce;
				values[7] = type;
				values[8] = typeid;
				values[9] = needMinCount;
				values[10] = NeedLevel;
				return Serial.JsonSerialize(values);
			}
		}

		public bool enabled1;

		public bool autoGetHongdong;

		public bool autoGiveUpHongdong;

		public int iTong;

		public int iZheng;

		public int iYong;

		public int iZili;

		public int MaxLevel;

		public bool enabled2;

		public bool creadTSCthen10;

		public bool autoChangeHero;

		public bool autoRateProtect;

		public bool autoCityMinSoilder;

		public bool autoArmor;

		public string autoArmorString;

		public int autoArmorLevel;

		public List<ConfigHeroSoilder.ItemSoilder> items;

		/// <summary>
		/// Lowest l, as number text, of the hero autoChangeHero makes chief; written in slot 17.
		/// </summary>
		public string autoChangeHeroLastWLevel = "0";

		public ConfigHeroSoilder()
		{
			items = new List<ConfigHeroSoilder.ItemSoilder>();
			autoArmorString = "";
		}

		/// <summary>
		/// Reads the array ToJsonString writes; text of another shape throws.
		/// </summary>
		public ConfigHeroSoilder(string jsonStr)
		{
			object[] v = (object[])Serial.JsonDeserialize(jsonStr);
			enabled1 = (bool)v[0];
			autoGetHongdong = (bool)v[1];
			autoGiveUpHongdong = (bool)v[2];
			iTong = Convert.ToInt32(v[3]);
			iZheng = Convert.ToInt32(v[4]);
			iYong = Convert.ToInt32(v[5]);
			iZili = Convert.ToInt32(v[6]);
			MaxLevel = Convert.ToInt32(v[7]);
			enabled2 = (bool)v[8];
			creadTSCthen10 = (bool)v[9];
			autoChangeHero = (bool)v[10];
			autoRateProtect = (bool)v[11];
			autoCityMinSoilder = (bool)v[12];
			items = ((object[])v[13]).Select(n => new ConfigHeroSoilder.ItemSoilder((string)n)).ToList();
			autoArmor = (bool)v[14];
			autoArmorString = (string)v[15];
			autoArmorLevel = Convert.ToInt32(v[16]);
			if (v.Length > 17)
			{
				autoChangeHeroLastWLevel = (string)v[17];
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryParse(object jsonStr, out ConfigHeroSoilder cwg)
		{
			bool result;
			try
			{
				// A non-string argument fails at the cast, and the catch also turns that into
				// false.
				cwg = new ConfigHeroSoilder((string)jsonStr);
				result = true;
			}
			catch
			{
				cwg = null;
				result = false;
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FormatState OkFormat(object jsonStr)
		{
			// Text made only of whitespace trims to "" and returns 未知 without any parse being
			// attempted.
			if (((string)jsonStr).Trim() == "")
			{
				return FormatState.未知;
			}
			ConfigHeroSoilder configHeroSoilder;
			if (TryParse(jsonStr, out configHeroSoilder))
			{
				return FormatState.正常;
			}
			return FormatState.异常;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CreateTreeNodes(TreeNode tn)
		{
			// With searchAllChildren set to false, Find checks only direct children whose Name
			// equals this key. When one is found, nothing is added.
			TreeNode[] array = tn.Nodes.Find(this.ToString(), false);
			if (array != null && array.Length > 0)
			{
				return;
			}
			TreeNodeCollection nodes = tn.Nodes;
			TreeNode treeNode = new TreeNode();
			treeNode.Text = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(86750);
			treeNode.Name = this.ToString();
			nodes.Add(treeNode);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(86750);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ToJsonString()
		{
			object[] values = new object[18];
			values[0] = this.enabled1;
			values[1] = this.autoGetHongdong;
			values[2] = this.autoGiveUpHongdong;
			values[3] = this.iTong;
			values[4] = this.iZheng;
			values[5] = this.iYong;
			values[6] = this.iZili;
			values[7] = this.MaxLevel;
			values[8] = this.enabled2;
			values[9] = this.creadTSCthen10;
			values[10] = this.autoChangeHero;
			values[11] = this.autoRateProtect;
			values[12] = this.autoCityMinSoilder;
			// Each item is first serialized to its own JSON string, so slot 13 holds an array of
			// strings rather than nested objects.
			values[13] = (from n in this.items
			select n.ToJsonString()).ToArray<string>();
			values[14] = this.autoArmor;
			values[15] = this.autoArmorString;
			values[16] = this.autoArmorLevel;
			values[17] = this.autoChangeHeroLastWLevel;
			return Serial.JsonSerialize(values);
		}
	}
}
