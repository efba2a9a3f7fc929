/*
 * Wraps the game's server calls for wild fields and troops: listing a city's fields, reading a
 * field's troops and detail, starting and ending gathering, discarding a field, recalling a troop,
 * using a trick, and dispatching troops from a city. Field and trick calls go through
 * sendGlobalCommand1, and dispatch goes through sendDialogCommand. Each call returns a bool for
 * success and, in most cases, a server message in an out string. The StartTroop overloads chain
 * down to one that builds the dispatch payload, filling defaults for hero, dispatch type and
 * resources. HuiLiang_Start and HuiLiang_End combine these calls: the first recalls a city's
 * troops from a field when its food is short, and the second sends soldiers carrying city food out
 * to that field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FluorineFx;
using FluorineFx.IO;
using DraneTro.rObjects;
using System.Runtime.CompilerServices;
using System.Collections;

namespace DraneTro.rControls
{
	internal partial class GameControl : UserControl
	{
        /// <summary>
        /// Builds one ItemCityFiled per ASObject in the reply to the field-list command for city
        /// vcid, copying ten integer properties through AP.INT. A failed command returns an empty
        /// list rather than null, so callers can iterate without a null check. The loop expects the
        /// reply to be an object array of ASObject entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private List<ItemCityFiled> getCityField(int vcid)
		{
            List<ItemCityFiled> list = new List<ItemCityFiled>();
			object obj = null;
			if (!sendGlobalCommand1(Protection.StringTable.Get(37846), Protection.StringTable.Get(38320), out obj, new object[]{
				vcid
			}))
			{
                return list;
			}
			object[] array = obj as object[];
			object[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
                object obj2 = array2[i];
				ASObject aSObject = obj2 as ASObject;
				ItemCityFiled itemCityFiled = new ItemCityFiled();
				itemCityFiled.wid = AP.INT(aSObject[Protection.StringTable.Get(38250)]);
				itemCityFiled.type = AP.INT(aSObject[Protection.StringTable.Get(33944)]);
				itemCityFiled.ownercid = AP.INT(aSObject[Protection.StringTable.Get(38260)]);
				itemCityFiled.state = AP.INT(aSObject[Protection.StringTable.Get(35996)]);
				itemCityFiled.level = AP.INT(aSObject[Protection.StringTable.Get(33956)]);
                itemCityFiled.maxlevel = AP.INT(aSObject[Protection.StringTable.Get(38348)]);
                itemCityFiled.updatetime = AP.INT(aSObject[Protection.StringTable.Get(38368)]);
                itemCityFiled.province = AP.INT(aSObject[Protection.StringTable.Get(38280)]);
                itemCityFiled.jun = AP.INT(aSObject[Protection.StringTable.Get(38392)]);
                itemCityFiled.troopid = AP.INT(aSObject[Protection.StringTable.Get(38402)]);
                list.Add(itemCityFiled);
			}
            return list;
		}

        /// <summary>
        /// Short form for callers that only need the troop list; the field detail and error text
        /// are discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool getFieldDetail(int wid, out List<rxTroopInfo> tilist)
		{
			return this.getFieldDetail(wid, out tilist, out ItemFiledDetil itemFiledDetil, out string text);
		}

        /// <summary>
        /// Fills tilist from the first reply element, an array of troop records, and fileDetil from
        /// the second, a single ASObject. Both outs are created before the call, so on failure the
        /// caller still gets an empty list and a blank detail, with err holding the message from
        /// sendGlobalCommand1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool getFieldDetail(int wid, out List<rxTroopInfo> tilist, out ItemFiledDetil fileDetil, out string err)
		{
            bool result;
            fileDetil = new ItemFiledDetil();
            tilist = new List<rxTroopInfo>();
            err = "";
            object obj = null;
            if (!sendGlobalCommand1(Protection.StringTable.Get(37846), Protection.StringTable.Get(38420), out obj, out err, new object[]{
				wid.ToString()
			}))
            {
                result = false;
            }
            else
            {
                object[] array = obj as object[];
                object[] array2 = array[0] as object[];
                // If the first element is missing or is not an array, the list stays empty but the
                // call still succeeds.
                if (array2 != null)
                {
                    object[] array3 = array2;
                    int num = 0;
                    while (num < array3.Length)
                    {
                        object obj2 = array3[num];
                        ASObject aSObject = obj2 as ASObject;
                        rxTroopInfo rxTroopInfo = new rxTroopInfo();
                        rxTroopInfo.id = AP.INT(aSObject[Protection.StringTable.Get(6916)]);
                        rxTroopInfo.uid = AP.INT(aSObject[Protection.StringTable.Get(37104)]);
                        rxTroopInfo.startcid = AP.INT(aSObject[Protection.StringTable.Get(37410)]);
                        rxTroopInfo.starttime = AP.INT(aSObject[Protection.StringTable.Get(37148)]);
                        rxTroopInfo.battleid = AP.INT(aSObject[Protection.StringTable.Get(37264)]);
                        rxTroopInfo.battlefieldid = AP.INT(aSObject[Protection.StringTable.Get(37380)]);
                        // soldiers and resource are kept as strings; every other troop field is
                        // read as an int.
                        rxTroopInfo.soldiers = AP.STR(aSObject[Protection.StringTable.Get(37224)]);
                        rxTroopInfo.resource = AP.STR(aSObject[Protection.StringTable.Get(37244)]);
                        rxTroopInfo.endtime = AP.INT(aSObject[Protection.StringTable.Get(37190)]);
                        rxTroopInfo.targetcid = AP.INT(aSObject[Protection.StringTable.Get(37114)]);
                        rxTroopInfo.hid = AP.INT(aSObject[Protection.StringTable.Get(35960)]);
                        rxTroopInfo.state = AP.INT(aSObject[Protection.StringTable.Get(35996)]);
                        rxTroopInfo.task = AP.INT(aSObject[Protection.StringTable.Get(37136)]);
                        // HuiLiang_Start compares this value with its city id to decide which
                        // troops to recall.
                        rxTroopInfo.cid = AP.INT(aSObject[Protection.StringTable.Get(388)]);
                        tilist.Add(rxTroopInfo);
                        num++;
                    }
                }
                // Without a detail object, fileDetil keeps its default values and the result is
                // still true.
                ASObject detail = array[1] as ASObject;
                if (detail != null)
                {
                    fileDetil.wid = AP.INT(detail[Protection.StringTable.Get(38250)]);
                    fileDetil.level = AP.INT(detail[Protection.StringTable.Get(33956)]);
                    fileDetil.starttime = AP.INT(detail[Protection.StringTable.Get(37148)]);
                    fileDetil.fooduse = AP.INT(detail[Protection.StringTable.Get(37284)]);
                    fileDetil.troopid = AP.INT(detail[Protection.StringTable.Get(38402)]);
                }
                result = true;
            }
            return result;
		}

        /// <summary>
        /// On success, getStr receives the second reply element as text when the reply has at least
        /// two elements. Otherwise getStr stays empty while the method still returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool gatherFieldEnd(int wid, out string getStr)
		{
			bool result;
			getStr = "";
			if (!sendGlobalCommand1(Protection.StringTable.Get(37846), Protection.StringTable.Get(38452), out object arg, new object[]{
				(object)wid
			}))
			{
				result = false;
			}
			else
			{
                object[] array = arg as object[];
				if (array != null && array.Length > 1)
				{
					getStr = array[1].ToString();
				}
				result = true;
			}
			return result;
		}

        /// <summary>
        /// Convenience overload that drops the server's error text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool discardField(int vcid, int wid)
		{
            string text = "";
            return this.discardField(vcid, wid, out text);
		}

        /// <summary>
        /// Sends the discard command for city vcid and field wid. The reply body is never read, so
        /// true only means the command itself succeeded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool discardField(int vcid, int wid, out string err)
		{
            bool result;
            if (!sendGlobalCommand1(Protection.StringTable.Get(37846), Protection.StringTable.Get(38484), out object obj, out err, new object[]{
				(object)vcid,
				(object)wid
			}))
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
		}

        /// <summary>
        /// Convenience overload that drops the server's error text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool callBackFieldTroop(int troopid, int wid)
		{
            string text = "";
            return this.callBackFieldTroop(troopid, wid, out text);
		}

        /// <summary>
        /// The troop id is sent as a string and the field id as a boxed int. Only command success
        /// matters; the reply is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool callBackFieldTroop(int troopid, int wid, out string err)
		{
            bool result;
            if (!sendGlobalCommand1(Protection.StringTable.Get(37846), Protection.StringTable.Get(38512), out object obj, out err, new object[]{
				troopid.ToString(),
				(object)wid
			}))
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
		}

        /// <summary>
        /// Starts gathering on field wid. The result reflects only whether the command succeeded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool gatherFieldStart(int wid, out string err)
		{
            bool result;
            if (!sendGlobalCommand1(Protection.StringTable.Get(37846), Protection.StringTable.Get(38552), out object obj, out err, new object[]{
				(object)wid
			}))
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
		}

        /// <summary>
        /// Uses a different service name from the field commands. A successful command counts only
        /// if the reply is an array of at least two elements, in which case err carries the first
        /// element as text even on success. A shorter or non-array reply returns false with a fixed
        /// message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool useTrick(int hid, int Jimoutype, int type, int tagValue, out string err)
		{
            bool result;
            if (!sendGlobalCommand1(Protection.StringTable.Get(38588), Protection.StringTable.Get(38602), out object arg, out err, new object[]{
				(object)hid,
				(object)Jimoutype,
				(object)type,
				(object)tagValue
			}))
            {
                result = false;
            }
            else
            {
                object[] array = arg as object[];
                if (array != null && array.Length >= 2)
                {
                    err = AP.STR(array[0]);
                    result = true;
                }
                else
                {
                    err = Protection.StringTable.Get(11142);
                    result = false;
                }
            }
            return result;
		}

        /// <summary>
        /// Simplest dispatch: zzchecount soldiers carrying putfoods food, with zero for every other
        /// resource slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool StartTroop(rxCity rxc, int cid, int tagcid, int delayscoend, int zzchecount, int putfoods, out string state)
		{
            return this.StartTroop(rxc, cid, tagcid, delayscoend, zzchecount, 0, putfoods, 0, 0, 0, out state);
		}

        /// <summary>
        /// Formats the soldier count and the five resource amounts into the two strings sent to the
        /// server, and dispatches with type 派遣 and hero 0. For example, zzchecount 20 and putfoods
        /// 90000 format the values (0, 90000, 0, 0, 0) in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool StartTroop(rxCity rxc, int cid, int tagcid, int delayscoend, int zzchecount, int huangjing, int putfoods, int mu, int rook, int iron, out string state)
		{
			return this.StartTroop(rxc, cid, tagcid, aGetOut.派遣, 0, delayscoend, string.Format(Protection.StringTable.Get(38622), zzchecount), string.Format(Protection.StringTable.Get(12878), new object[]{
				huangjing,
				putfoods,
				mu,
				rook,
				iron
			}), out state);
		}

        /// <summary>
        /// Forwards with juqi set to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool StartTroop(rxCity rxc, int cid, int tagcid, aGetOut getout, int hid, int delayscoend, string soilder, string resouce, out string err)
		{
			return this.StartTroop(rxc, cid, tagcid, getout, hid, delayscoend, soilder, resouce, false, out err);
		}

        /// <summary>
        /// Dispatch needs the city's 校场 building; without it, err gets a fixed message and nothing
        /// is sent. The dialog command addresses that building by its bid and a position number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool StartTroop(rxCity rxc, int cid, int tagcid, aGetOut getout, int hid, int delayscoend, string soilder, string resouce, bool juqi, out string err)
		{
			err = "";
			rxBuild build = rxc.GetBuild(aBuild.校场);
			bool result;
			if (build == null)
			{
				err = Protection.StringTable.Get(38646);
				result = false;
			}
			else
			{
				string obj = Protection.StringTable.Get(38656);
				int bid = build.bid;
				// Position number is Y*10+X; for example, X 3 and Y 4 give 43.
				int num = build.Y * 10 + build.X;
				ArrayList cmdDatas = new ArrayList();
				// Payload order is hero, target city, dispatch type as int, delay, soldier string,
				// resource string, juqi flag; reordering changes what the server receives.
				cmdDatas.Add(hid);
				cmdDatas.Add(tagcid);
				cmdDatas.Add((int)getout);
				cmdDatas.Add(delayscoend);
				cmdDatas.Add(soilder);
				cmdDatas.Add(resouce);
				cmdDatas.Add(juqi);
				object obj2 = sendDialogCommand(obj, bid, num, cmdDatas, 6, true, cid);
				// AP.IsCommandDialog decides command success and fills err; of its other outputs
				// only objdata is used.
				if (!AP.IsCommandDialog(obj2, out int dialogType, out int inputType, out int unit, out int outype, out object objdata, out err))
				{
					result = false;
				}
				else
				{
					object[] array = objdata as object[];
					// Success also requires the returned data to be an array of exactly one
					// element.
					if (array == null || array.Length != 1)
					{
						result = false;
					}
					else
					{
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// 回粮开始: 城中粮食不足 food 时, 召回本城存在野地 wildres 上的部队, 把粮食带回城中。
		/// isStart: 召回已发出 (粮食不再存在野地上)。
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HuiLiang_Start(string caption, int food, int wildres, int vcid, out bool isStart)
		{
			// isStart stays false on every early return, including when the city already has
			// enough food.
			isStart = false;
			string err = "";
			rxCity city = getCityInfo(vcid, false, out err);
			if (city == null)
			{
				threadShow(DraneTro.Command.MessageType.Error, caption + AP.GetCityPos(vcid) + err);
				return;
			}
			// With food 50000 against a threshold of 40000, the method returns without recalling
			// anything.
			if (city.food >= food) return;
			// wildres is a city-style id, while the field commands take the field id produced by
			// AP.cid2wid.
			int wid = AP.cid2wid(wildres);
			List<rxTroopInfo> troops = null;
			ItemFiledDetil detail = null;
			if (!getFieldDetail(wid, out troops, out detail, out err))
			{
				threadShow(DraneTro.Command.MessageType.Error, caption + city.name + AP.GetCityPos(wildres) + err);
				return;
			}
			foreach (rxTroopInfo troop in troops)
			{
				// Only this city's troops on the field are recalled. isStart becomes true if any
				// recall succeeds, and a failed recall is reported without stopping the loop.
				if (troop.cid != vcid) continue;
				if (callBackFieldTroop(troop.id, wid, out err)) isStart = true;
				else threadShow(DraneTro.Command.MessageType.Error, caption + city.name + AP.GetCityPos(wildres) + err);
			}
		}

		/// <summary>
		/// 回粮结束: 粮食还没存野时 (first), 派 zzCount 兵把城中粮食 (以这些兵的负重为限) 送到野地 wildres 驻扎。
		/// isStore: 已派出。
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HuiLiang_End(string caption, int zzCount, int wildres, int vcid, bool first, out bool isStore)
		{
			isStore = false;
			// Returns without sending when first is false or there are no soldiers.
			if (!first || zzCount <= 0) return;
			string err = "";
			rxCity city = getCityInfo(vcid, false, out err);
			if (city == null)
			{
				threadShow(DraneTro.Command.MessageType.Error, caption + AP.GetCityPos(vcid) + err);
				return;
			}
			// Carry capacity rises 10% per level of 负重技术: level 0 gives 5000 per soldier and level
			// 3 gives 6500.
			double carryPerSoldier = 5000d * (1d + city.getTechnicLevel(aTechnology.负重技术) * 0.1);
			// Each soldier's capacity is reduced by 10 and the total is capped at the city's food.
			// For example, 20 soldiers at level 3 can carry 20*6490 = 129800, so a city holding
			// 90000 sends 90000.
			int food = (int)Math.Min(city.food, zzCount * (carryPerSoldier - 10d));
			// With no food to send, isStore stays false.
			if (food <= 0) return;
			// Dispatches with no delay, targeting wildres directly rather than its field id.
			if (StartTroop(city, vcid, wildres, 0, zzCount, food, out err)) isStore = true;
			else threadShow(DraneTro.Command.MessageType.Error, caption + city.name + AP.GetCityPos(wildres) + err);
		}
	}
}
