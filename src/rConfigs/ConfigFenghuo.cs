/*
 * Holds one saved setting in public fields, judges stored text by trying to build an instance from
 * it, and writes the fields out as an ordered JSON array.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro.rConfigs
{
	partial class ConfigFenghuo
	{
		public int cid;
		public string name;
		public int hid;
		public string hname;
		public int startIndex;
		public int endindex;
		public int count;
		public string troopString;
		public int curDay;
		public int curTime;
		public int curIndex;

		public ConfigFenghuo()
		{
		}

		/// <summary>
		/// Reads the array ToJsonString writes; text of another shape throws.
		/// </summary>
		public ConfigFenghuo(string jsonStr)
		{
			object[] v = (object[])Serial.JsonDeserialize(jsonStr);
			cid = Convert.ToInt32(v[0]);
			name = (string)v[1];
			hid = Convert.ToInt32(v[2]);
			hname = (string)v[3];
			startIndex = Convert.ToInt32(v[4]);
			endindex = Convert.ToInt32(v[5]);
			count = Convert.ToInt32(v[6]);
			troopString = (string)v[7];
			curDay = Convert.ToInt32(v[8]);
			curTime = Convert.ToInt32(v[9]);
			curIndex = Convert.ToInt32(v[10]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryParse(Object jsonStr, out ConfigFenghuo cwg)
		{
			try
			{
				// Any exception from the cast or the construction counts as invalid text and
				// yields false.
				cwg = new ConfigFenghuo((String)jsonStr);
				return true;
			}
			catch
			{
				cwg = null;
				return false;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FormatState OkFormat(Object jsonStr)
		{
			ConfigFenghuo cwg;
			// Whitespace-only text is reported as 未知 without parsing, and a non-string or null
			// argument throws here instead of returning 异常.
			if (((String)jsonStr).Trim() == "")
			{
				return FormatState.未知;
			}
			if (TryParse(jsonStr, out cwg))
				return FormatState.正常;
			return FormatState.异常;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ToJsonString()
		{
			string jsonStr;
			// Values are written without names, so only their position in this array identifies
			// each field.
			Object[] set = new Object[]
			{
				cid,
				name,
				hid,
				hname,
				startIndex,
				endindex,
				count,
				troopString,
				curDay,
				curTime,
				curIndex
			};
			jsonStr = Serial.JsonSerialize(set);
			return jsonStr;
		}
	}
}
