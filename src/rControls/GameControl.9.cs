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

        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool getFieldDetail(int wid, out List<rxTroopInfo> tilist)
		{
			return this.getFieldDetail(wid, out tilist, out ItemFiledDetil itemFiledDetil, out string text);
		}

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
                        rxTroopInfo.soldiers = AP.STR(aSObject[Protection.StringTable.Get(37224)]);
                        rxTroopInfo.resource = AP.STR(aSObject[Protection.StringTable.Get(37244)]);
                        rxTroopInfo.endtime = AP.INT(aSObject[Protection.StringTable.Get(37190)]);
                        rxTroopInfo.targetcid = AP.INT(aSObject[Protection.StringTable.Get(37114)]);
                        rxTroopInfo.hid = AP.INT(aSObject[Protection.StringTable.Get(35960)]);
                        rxTroopInfo.state = AP.INT(aSObject[Protection.StringTable.Get(35996)]);
                        rxTroopInfo.task = AP.INT(aSObject[Protection.StringTable.Get(37136)]);
                        rxTroopInfo.cid = AP.INT(aSObject[Protection.StringTable.Get(388)]);
                        tilist.Add(rxTroopInfo);
                        num++;
                    }
                }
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

        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool discardField(int vcid, int wid)
		{
            string text = "";
            return this.discardField(vcid, wid, out text);
		}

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

        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool callBackFieldTroop(int troopid, int wid)
		{
            string text = "";
            return this.callBackFieldTroop(troopid, wid, out text);
		}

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

        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool StartTroop(rxCity rxc, int cid, int tagcid, int delayscoend, int zzchecount, int putfoods, out string state)
		{
            return this.StartTroop(rxc, cid, tagcid, delayscoend, zzchecount, 0, putfoods, 0, 0, 0, out state);
		}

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

        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool StartTroop(rxCity rxc, int cid, int tagcid, aGetOut getout, int hid, int delayscoend, string soilder, string resouce, out string err)
		{
			return this.StartTroop(rxc, cid, tagcid, getout, hid, delayscoend, soilder, resouce, false, out err);
		}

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
				int num = build.Y * 10 + build.X;
				ArrayList cmdDatas = new ArrayList();
				cmdDatas.Add(hid);
				cmdDatas.Add(tagcid);
				cmdDatas.Add((int)getout);
				cmdDatas.Add(delayscoend);
				cmdDatas.Add(soilder);
				cmdDatas.Add(resouce);
				cmdDatas.Add(juqi);
				object obj2 = sendDialogCommand(obj, bid, num, cmdDatas, 6, true, cid);
				if (!AP.IsCommandDialog(obj2, out int dialogType, out int inputType, out int unit, out int outype, out object objdata, out err))
				{
					result = false;
				}
				else
				{
					object[] array = objdata as object[];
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
	}
}
