/*
 * Sends the player's hero and training commands to the game server and turns each reply into a
 * success flag, with an error text where the method exposes one. City-bound actions first look up
 * a named building in the given city and address it by its id and by a position code, Y * 10 + X.
 * The reply then goes through AP.IsCommandDialog, and its CommandObject is read when data is
 * expected back. Account-level actions go through sendGlobalCommand1 instead, with a group name,
 * an action name and a positional argument array.
 */
namespace DraneTro.rControls {
    using FluorineFx;
    using DraneTro;
    using DraneTro.rObjects;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal partial class GameControl : UserControl {
        /// <summary>
        /// Needs the city's 客栈 building, otherwise returns false without sending anything. A
        /// building at X = 3, Y = 2 is addressed as 23. The hero id is the only payload. The result
        /// is just what AP.IsCommandDialog returns, and its error text is discarded.
        /// </summary>
        private bool recruitHero(rxCity city, int id) {
            rxBuild build = city.GetBuild(aBuild.客栈);
            if (build == null) {
                return false;
            }
            object obj2 = this.sendDialogCommand(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9a70), build.bid, (build.Y * 10) + build.X, new ArrayList { id }, 0, false, build.cid);
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            string errMsg = "";
            object CommandObject = null;
            if (AP.IsCommandDialog(obj2, out num, out num2, out num3, out num4, out CommandObject, out errMsg)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the city id, then the hero id. Any error text is not exposed to the caller.
        /// </summary>
        private bool dismissHero(int vcid, int hid) {
            object obj2;
            return this.sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x99aa), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9a8a), out obj2, new object[] { vcid, hid });
        }

        /// <summary>
        /// Same command group as dismissHero and addHeroPoint, with a different action. The
        /// server's error text comes back in err.
        /// </summary>
        private bool releaseHero(int vcid, int vhid, out string err) {
            object obj2;
            return this.sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x99aa), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9ac4), out obj2, out err, new object[] { vcid, vhid });
        }

        private bool sureSummonHero(int vcid, int hid, out string err) {
            object obj2;
            return this.sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x99aa), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9aa4), out obj2, out err, new object[] { vcid, hid });
        }

        /// <summary>
        /// Builds one [hero id as string, state] pair for each hero id above zero, in the order
        /// hid1 then hid2. If both ids are zero or below, an empty list is sent.
        /// </summary>
        private bool setCityChief(rxCity city, int hid1, int state1, int hid2, int state2) {
            ArrayList tmp = new ArrayList();
            if (hid1 > 0) {
                ArrayList list1 = new ArrayList();
                list1.Add(hid1.ToString());
                list1.Add(state1);
                tmp.Add(list1);
            }
            if (hid2 > 0) {
                ArrayList list2 = new ArrayList();
                list2.Add(hid2.ToString());
                list2.Add(state2);
                tmp.Add(list2);
            }
            return this.setCityChief(city, tmp);
        }

        /// <summary>
        /// Addressed through the 招贤馆 building, but the command carries city.cid rather than
        /// build.cid. Success also requires CommandObject to be an object array. A failed command
        /// shows errMsg through threadShow, while an accepted reply without an array returns false
        /// silently.
        /// </summary>
        private bool setCityChief(rxCity city, ArrayList tmp) {
            rxBuild build = city.GetBuild(aBuild.招贤馆);
            if (build == null) {
                return false;
            }
            object obj2 = this.sendDialogCommand(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9afa), build.bid, (build.Y * 10) + build.X, tmp, 0, false, city.cid);
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            object CommandObject = null;
            string errMsg = "";
            if (AP.IsCommandDialog(obj2, out num, out num2, out num3, out num4, out CommandObject, out errMsg)) {
                object[] objArray = CommandObject as object[];
                if (objArray != null) {
                    return true;
                }
                return false;
            }
            this.threadShow(Command.MessageType.Error, errMsg);
            return false;
        }

        /// <summary>
        /// expeHeros is always a new list, so callers get an empty one on any failure. When the 招贤馆
        /// building is missing, err is set to a fixed text. The reply must be a three-element array
        /// whose second element holds one entry per hero. Entries that are not ASObject are
        /// skipped.
        /// </summary>
        private bool getExprHeros(rxCity rxc, out List<ExprHero> expeHeros, out string err) {
            expeHeros = new List<ExprHero>();
            err = "";
            rxBuild build = rxc.GetBuild(aBuild.招贤馆);
            if (build == null) {
                err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b16);
                return false;
            }
            object obj2 = this.sendDialogCommand(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b22), build.bid, (build.Y * 10) + build.X, new ArrayList(), 7, true, rxc.cid);
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            object CommandObject = null;
            if (AP.IsCommandDialog(obj2, out num, out num2, out num3, out num4, out CommandObject, out err)) {
                object[] objArray = CommandObject as object[];
                if ((objArray != null) && (objArray.Length == 3)) {
                    object[] objArray2 = objArray[1] as object[];
                    for (int i = 0; i < objArray2.Length; i++) {
                        object obj3 = objArray2[i];
                        ASObject dictionary2 = obj3 as ASObject;
                        if (dictionary2 != null) {
                            ExprHero hero = new ExprHero {
                                hid = AP.INT(dictionary2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x8c78)]),
                                hname = AP.STR(dictionary2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b3e)]),
                                hours = AP.INT(dictionary2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b52)]),
                                endtime = AP.INT(dictionary2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9146)])
                            };
                            expeHeros.Add(hero);
                        }
                    }
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Sends the hero id, the city id and type + 1 as strings, for example type 0 goes as "1",
        /// followed by hours and yanbao as integers.
        /// </summary>
        private bool beginExprHero(rxCity rxc, int hid, int type, int hours, int yanbao, out string err) {
            err = "";
            rxBuild build = rxc.GetBuild(aBuild.招贤馆);
            if (build == null) {
                err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b16);
                return false;
            }
            ArrayList tmp = new ArrayList();
            tmp.Add(hid.ToString());
            tmp.Add(rxc.cid.ToString());
            tmp.Add((type + 1).ToString());
            tmp.Add(hours);
            tmp.Add(yanbao);
            object obj2 = this.sendDialogCommand(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b60), build.bid, (build.Y * 10) + build.X, tmp, 10, true, rxc.cid);
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            object CommandObject = null;
            // An accepted reply with more than one element counts as a failure, and its second
            // element becomes err. A shorter or non-array reply counts as success.
            if (AP.IsCommandDialog(obj2, out num, out num2, out num3, out num4, out CommandObject, out err)) {
                object[] objArray = CommandObject as object[];
                if ((objArray != null) && (objArray.Length > 1)) {
                    err = AP.STR(objArray[1]);
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends only the hero id as a string, with the values 8 and true, in place of the 7 or 10
        /// used by the other 招贤馆 calls.
        /// </summary>
        private bool fasterHeroExpr(rxCity rxc, int hid, out string err) {
            err = "";
            rxBuild build = rxc.GetBuild(aBuild.招贤馆);
            if (build == null) {
                err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b16);
                return false;
            }
            object obj2 = this.sendDialogCommand(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b7e), build.bid, (build.Y * 10) + build.X, new ArrayList { hid.ToString() }, 8, true, rxc.cid);
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            object CommandObject = null;
            if (AP.IsCommandDialog(obj2, out num, out num2, out num3, out num4, out CommandObject, out err)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The argument array holds only hours. err is cleared before sendGlobalCommand1 fills it.
        /// </summary>
        private bool beginKingExpr(int hid, int hours, int yanbao, out string err) {
            object obj2;
            err = "";
            return this.sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b9e), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9bb8), out obj2, out err, new object[] { hours });
        }

        /// <summary>
        /// Uses the same command group as beginKingExpr with a different action and an empty
        /// argument array.
        /// </summary>
        private bool fasterKingExpr(out string err) {
            object obj2;
            err = "";
            return this.sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9b9e), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9bd6), out obj2, out err, new object[0]);
        }

        /// <summary>
        /// Argument order matters: city id, hero id, then the three point values lastNei, lastYong
        /// and LastZili.
        /// </summary>
        private bool addHeroPoint(int vcid, int vhid, int lastNei, int lastYong, int LastZili, out string err) {
            object obj2;
            return this.sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x99aa), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(0x9ade), out obj2, out err, new object[] { vcid, vhid, lastNei, lastYong, LastZili });
        }
    }
}
