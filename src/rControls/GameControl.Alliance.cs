/*
 * Wraps alliance and arena server calls as private helpers on GameControl. Each helper sends one
 * command through sendGlobalCommand1 and unpacks the AMF reply, which is an object array holding
 * ASObject maps or nested arrays. A helper returns true only when the reply has the expected shape
 * and fills its out parameters from it; any other shape returns false. On success, err often
 * carries the server's message text rather than an error. loadUnionChiefCityInfo and
 * getUnionStoreInfo yield the bid and gid values that donateGoods and exchangeUnionGoods take.
 */
using FluorineFx;
using FluorineFx.AMF3;
using DraneTro.rControls;
using DraneTro.rObjects;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace DraneTro.rControls
{
	internal partial class GameControl : UserControl
	{
		/// <summary>
		/// Requests the cross-server arena reward for seruid. The reply's second element must
		/// itself be an array of at least two items, and its second item decides what err reports.
		/// An ASObject, or the first entry of a nested array, is formatted from its name and an
		/// integer field. A string is passed through, and anything else clears err. After a
		/// successful send, only an empty nested array returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool getCrossArenaReward(int seruid, out string err)
		{
			object obj = null;
			object[] array;
			object[] array2;
			object[] array3;
			ASObject asobject;
			bool flag = sendGlobalCommand1("", "", out obj, out err, new object[]
			{
				"",
				seruid
			});
			if (!flag)
			{
				return false;
			}
			array = (obj as object[]);
			if (array == null || array.Length < 2)
			{
				return false;
			}
			array2 = (array[1] as object[]);
			if (array2 == null || array2.Length < 2)
			{
				return false;
			}
			if (array2[1] is ASObject)
			{
				asobject = (array2[1] as ASObject);
				err = string.Format("", AP.STR(asobject["name"]), AP.INT(asobject[""]));
			}
			else if (array2[1] is string)
			{
				err = AP.STR(array2[1]);
			}
			else if (array2[1] is object[])
			{
				array3 = (array2[1] as object[]);
				if (array3 == null || array3.Length < 1)
				{
					err = "";
					return false;
				}
				asobject = (array3[0] as ASObject);
				err = string.Format("", AP.STR(asobject["name"]), AP.INT(asobject[""]));
			}
			else
			{
				err = "";
			}
			return true;
		}

		/// <summary>
		/// Reads the alliance's buildings through House.i getBuildingInfo. Element 0 carries
		/// unionid and element 1 is the array of building entries. Entries that are not ASObject
		/// are skipped, so builds can be shorter than the reply array, and an empty array still
		/// returns true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool loadUnionChiefCityInfo(out List<unionBuild> builds, out int unionid, out string err)
		{
			object obj;
			object[] array;
			ASObject asobject;
			object[] array2;

			object obj2;
			ASObject asobject2;
			unionBuild unionBuild;
			bool flag = false;
			int i;
			// builds is never null on return, even when the call fails.
			builds = new List<unionBuild>();
			obj = null;
			unionid = 0;
			flag = sendGlobalCommand1("House.i", "getBuildingInfo", out obj, out err, new object[0]);
			if (!flag)
			{
				return false;
			}
			array = (obj as object[]);
			if (array == null || array.Length < 2)
			{
				return false;
			}
			asobject = (array[0] as ASObject);
			unionid = AP.INT(asobject["unionid"]);
			array2 = (array[1] as object[]);
			// unionid is already filled at this point, so a false return here still reports it.
			if (array2 == null)
			{
				return false;
			}
			for (i = 0; i < array2.Length; i++)
			{
				obj2 = array2[i];
				asobject2 = (obj2 as ASObject);
				if (asobject2 != null)
				{
					unionBuild = new unionBuild();
					unionBuild.bid = AP.INT(asobject2["id"]);
					unionBuild.name = AP.STR(asobject2["name"]);
					unionBuild.level = AP.INT(asobject2["lvl"]);
					unionBuild.num = AP.INT(asobject2[""]);
					unionBuild.nextnum = AP.INT(asobject2[""]);
					unionBuild.open = AP.INT(asobject2[""]);
					builds.Add(unionBuild);
				}
			}
			flag = true;
			return flag;
		}

		/// <summary>
		/// Fetches the donation state through House.i getDonateInfo. Only the first reply element
		/// is read, and it must be an ASObject for curnum, maxnum, unionid and tgoods to be filled
		/// and true returned. If the send fails, flag is already false and all four outs stay zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool donateGoodsInitData(out int unionid, out int curnum, out int maxNum, out int goodsNum, out string err)
		{
			object obj;
			object[] array;
			ASObject asobject;
			bool flag = false;
			obj = null;
			curnum = 0;
			maxNum = 0;
			unionid = 0;
			goodsNum = 0;
			flag = sendGlobalCommand1("House.i", "getDonateInfo", out obj, out err, new object[0]);
			if (flag)
			{
				array = (obj as object[]);
				bool flag2;
				if (array == null)
				{
					flag2 = false;
				}
				else
				{
					flag2 = (array.Length >= 1);
				}
				if (flag2)
				{
					asobject = (array[0] as ASObject);
					if (asobject != null)
					{
						curnum = AP.INT(asobject["curnum"]);
						maxNum = AP.INT(asobject["maxnum"]);
						unionid = AP.INT(asobject["unionid"]);
						goodsNum = AP.INT(asobject["tgoods"]);
						flag = true;
					}
					else
					{
						flag = false;
					}
				}
				else
				{
					flag = false;
				}
			}
			return flag;
		}

		/// <summary>
		/// Donates count goods to building bid. Success requires a reply of exactly one element,
		/// which becomes err as the server's message. A reply with two or more elements returns
		/// false even though the send succeeded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool donateGoods(int bid, int count, out string err)
		{
			object obj = null;
			object[] array;
			bool flag = sendGlobalCommand1("House.i", "donate", out obj, out err, new object[]
			{
				bid,
				count
			});
			if (!flag)
			{
				return false;
			}
			array = (obj as object[]);
			bool flag2;
			if (array == null)
			{
				flag2 = false;
			}
			else
			{
				flag2 = (array.Length == 1);
			}
			if (flag2)
			{
				err = AP.STR(array[0]);
				flag = true;
			}
			else
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Reads the alliance store through House.i goodShopInfo. Elements 0 and 1 give the store
		/// level and exchange limit, and element 2 holds the goods list. A reply with fewer than
		/// three elements and a missing list each set their own fixed err message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool getUnionStoreInfo(out int storeLevel, out int maxExchangeCount, out List<DraneTro.rObjects.unionGoods> ugoods, out string err)
		{
			object obj;
			object[] array;
			object[] array2;
			bool flag = false;
			int i;
			ugoods = new List<DraneTro.rObjects.unionGoods>();
			obj = null;
			storeLevel = 0;
			maxExchangeCount = 0;
			flag = sendGlobalCommand1("House.i", "goodShopInfo", out obj, out err, new object[0]);
			if (!flag)
			{
				return flag;
			}
			array = (obj as object[]);
			bool flag2;
			if (array == null)
			{
				flag2 = false;
			}
			else
			{
				flag2 = (array.Length >= 3);
			}
			if (flag2)
			{
				storeLevel = AP.INT(array[0]);
				maxExchangeCount = AP.INT(array[1]);
				// storeLevel and maxExchangeCount are set before the list is checked, so a false
				// return for a missing list still carries both.
				array2 = (array[2] as object[]);
				if (array2 == null)
				{
					err = "获取商品信息失败";
					flag = false;
				}
				else
				{
					for (i = 0; i < array2.Length; i++)
					{
						ASObject asobject = array2[i] as ASObject;
						if (asobject != null)
						{
							unionGoods unionGoods = new DraneTro.rObjects.unionGoods();
							unionGoods.gid = AP.INT(asobject["id"]);
							unionGoods.name = AP.STR(asobject["name"]);
							unionGoods.level = AP.INT(asobject["lvl"]);
							unionGoods.intro = AP.STR(asobject["intro"]);
							ugoods.Add(unionGoods);
						}
					}
					flag = true;
				}
			}
			else
			{
				err = "获取商品数据出错";
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Exchanges count of store item gid. The id is sent as a string inside an ArrayList,
		/// followed by count and a literal 0. Success requires exactly two reply elements, and the
		/// second becomes err.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool exchangeUnionGoods(int gid, int count, out string err)
		{
			object obj = null;
			object[] array;
			bool result = false;
			bool flag = sendGlobalCommand1("House.i", "exchange", out obj, out err, new object[]
			{
				new ArrayList
				{
					gid.ToString()
				},
				count,
				0
			});
			if (!flag)
			{
				return false;
			}
			array = (obj as object[]);
			bool flag2;
			if (array == null)
			{
				flag2 = false;
			}
			else
			{
				flag2 = (array.Length == 2);
			}
			if (flag2)
			{
				err = AP.STR(array[1]);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}
	}
}
