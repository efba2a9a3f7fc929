/*
 * Loads the shared game tables and the player's profile from the game server through synchronous
 * global commands, and stores them in the control's fields. loadGlobalData retries
 * sendGlobalCommand1, then fills the building, technology, soldier and hero-experience maps, the
 * clock offset and the endpoint settings from fixed positions in the reply array. loadUserInfo
 * reads the profile fields and reports the player's city count per type. sendGlobalCommand2 is the
 * list-parameter variant, and it checks that the reply echoes the command that was sent.
 */
using FluorineFx;
using FluorineFx.Messaging.Messages;
using DraneTro.Command;
using SharpPcap;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Console = System.Console;

namespace DraneTro.rControls
{
	internal partial class GameControl : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool sendGlobalCommand2(string bodyname, string paraName, out object result, out string err, IEnumerable plist)
		{
			bool ret = false;
			object robj = null;
			err = "";
			result = null;
			string abody = "";
			string parag = "";

			//一次性获取命令
			var paralist = new ArrayList();
			// Copies any enumerable into the ArrayList passed to cmd.sendGlobalCommand; a null
			// plist throws here.
			foreach (var p in plist) {
				paralist.Add(p);
			}

			robj = cmd.sendGlobalCommand(bodyname, paraName, paralist, true, sid);//同步通讯

			// A reply counts as success only if it parses and echoes the same body and parameter
			// names, so a reply for another command fails.
			if (AP.IsCommandGlobal(robj, out abody, out parag, out result, out err) && abody == bodyname && parag == paraName) {
				ret = true;
			} else if (err == "") {
				err = string.Format("获取{0}.{1}命令时，CommandManager记录为空", bodyname, paraName);
			} else if (err == OnlineConfig.HEX_ERR_SIGN && IsOnLine) {
				OnlineConfigSave();
			}

			return ret;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool loadGlobalData()
		{
			return loadGlobalData(3);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool loadGlobalData(int trytimes)
		{
			bool ret = true;
			object r1 = null;
			// Each failed attempt uses up one try, and the last attempt's r1 decides the outcome;
			// with trytimes of zero or less, r1 stays null and the method returns false.
			while (trytimes > 0 && !sendGlobalCommand1("S_SC","loadGlobalData",out r1)) {
				trytimes--;
			}
			if (r1 == null) {
				ret = false;
				return ret;
			}
			object[] robj = r1 as object[];
			// A bad cast or a short array is caught below and shown, yet ret stays true, so partly
			// filled maps still count as loaded.
			try{
				Int64 sTime = AP.LONG(robj[0]);
				// Ticks/10000/1000 gives local seconds; the offset is the server time minus the
				// local seconds since AP.BASE_TICKS. For example, server 1000 and local 990 give
				// 10.
				timeoffset = AP.INT(sTime  - (
					(System.DateTime.Now.Ticks/10000/1000 ) - AP.BASE_TICKS));
				var buildingNameConf = (object[])robj[1];
				buildingNameMap.Clear();
				foreach(FluorineFx.ASObject c in buildingNameConf){
					buildingNameMap.Add(AP.INT(c["ndefid"]),(c["sName"]).ToString());
				}
				var techconf = (object[])robj[2];
				technicNameMap.Clear();
				foreach(FluorineFx.ASObject c in techconf){
					technicNameMap.Add(AP.INT(c["ncid"]),c["sName"].ToString());
				}
				var soldierConf = (object[])robj[3];
				soldierNameMap.Clear();
				soldierSpeedMap.Clear();
				soldierRangeMap.Clear();
				soldierApMap.Clear();
				soldierTypeMap.Clear();
				foreach(FluorineFx.ASObject c in soldierConf){
					int nid = AP.INT(c["nid"]);
					// Ids 13–44 and above 50 get only a type entry: nid 20 lands only in
					// soldierTypeMap, while nid 45 lands in all five maps. A duplicate nid throws
					// on Add and stops the rest of the load.
					if (!((nid > 12 && nid < 45) || nid > 50)) {
						soldierNameMap.Add(nid,(c["sName"]).ToString());
						soldierSpeedMap.Add(nid,AP.INT(c["nSpeed"]));
						soldierRangeMap.Add(nid,AP.INT(c["nRange"]));
						soldierApMap.Add(nid,AP.INT(c["nAp"]));
					}
					soldierTypeMap.Add(nid,AP.INT(c["nType"]));
				}
				var heroExpConf = (object[])robj[5];
				heroTotalExpMap.Clear();
				foreach(FluorineFx.ASObject c in heroExpConf){
					heroTotalExpMap.Add(AP.INT(c["nLv"]),AP.LONG(c["nTotalExp"]));
				}
				endpointDomain = AP.STR(robj[10]);
				endpointChatPort = AP.INT(robj[11]);
				machineMark = AP.STR(robj[12]);
				// This overwrites the value read from robj[12] with the host text before the first
				// '|'; a '|' at position 0 keeps the whole host.
				if (host.IndexOf("|") > 0) {
					machineMark = host.Substring(0, host.IndexOf("|"));
				}
				else {
					machineMark = host;
				}
				serverName = AP.STR(robj[13]);
				if (robj.Length > 14) {
					battlenetEnabled = (bool)robj[14];
				}
				// The Chibi endpoint is read only when element 17 exists and is true.
				if (robj.Length > 17 && (bool)robj[17]) {
					EndPointChibi = AP.STR(robj[15]);
					EndPointChibiPort = AP.INT(robj[16]);
				}
			}catch(Exception ex){ 
				threadShow(MessageType.Error, "loadGlobalData"+ex.Message); 
			}
			return ret;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void loadUserInfo()
		{
			object r1 = null;
			object[] robj;

			string tinfo;
			// On failure, every profile field keeps its old value.
			if (!sendGlobalCommand1("S_SC","UserInfo",out r1,getServerTime())) {
				return;
			}
			robj = r1 as object[];
			var cfgs = robj[0] as FluorineFx.ASObject;
			passport=AP.STR(cfgs["sPassport"]);
			username=AP.STR(cfgs["sName"]);//名字
			prestige=AP.STR(cfgs["iTotalPrestige"]);
			nobility=AP.INT(cfgs["iTotalNobility"]);//爵位
			flagchar=AP.STR(cfgs["sFlagChar"]);// 旗号

			// If the city list is not an array, the method stops after the profile and shows
			// nothing.
			var cs = robj[2] as object[];
			if (cs == null) {
				return;
			}
			var cl=new List<rxcityi>();

			foreach(FluorineFx.ASObject p in cs){
				var city=new rxcityi();
				city.cid=AP.INT(p["ncid"]);
				city.type=AP.INT(p["nType"]);
				city.name=AP.STR(p["sName"]);
				cl.Add(city);
			}
			tinfo= string.Format("获取城市:{0}座",cl.Count);
			// Groups are listed by descending type and appended after the total count.
			var posGroupByType= cl.OrderByDescending(p=>p.type).GroupBy(p=>p.type);
			foreach(var posG in posGroupByType){
				tinfo += string.Format("  {0}:{1}", getCityType( posG.Key), posG.Count());
			}
			
			threadShow(MessageType.Common,tinfo);
		}
	}
}
