/*
 * Requests one battle with sendGlobalCommand1 and walks the reply as a flat positional array.
 * Optional entries appear only when the value before them is positive, and a shared cursor tracks
 * the current position. Names and speeds gathered along the way are combined with the battle
 * record from a nested array into a BattleData. The two action lists are then built from the same
 * nested array. Callers must check the return value, since some out values may already be set when
 * a later step returns false.
 */
using System.Collections.Generic;
using DraneTro.rConfigs;
using DraneTro.rObjects;
using FluorineFx;

namespace DraneTro.rControls
{
    partial class GameControl
    {
        private bool getBattleData(int battleid, out BattleData p, out List<EnemyAction> attackActions, out List<EnemyAction> resisterActions, out string err)
        {
            object[] a, args, objArray;
            string attackName, resisterName, attackHeroName, resisterHeroName;
            int num, n, index;
            int attackuid, resistuid, attackSpeed, resistSpeed;
            ASObject xs;
            EnemyAction action;
            object obj;

            // The out values start as null, so every early false return leaves them defined.
            p = null;
            attackActions = null;
            resisterActions = null;

            if (!sendGlobalCommand1(CF3Configs.CFG_spell_getBattle, CF3Configs.GF3_spell_getBattle, out obj, out err, battleid))
            {
                return false;
            }

            a = obj as object[];
            // Replies that are not an array, or have fewer than 8 elements, are rejected before
            // any indexed read.
            if (a == null || a.Length < 8)
            {
                return false;
            }

            attackName = "";
            resisterName = "";
            // num is only used below, to decide whether a resister object follows when resistuid
            // is 0.
            num = AP.INT(a[0]);
            // Every read advances index, and optional entries are consumed only when present, so
            // later positions shift. For example, if attackuid is 0, resistuid is read from a[2]
            // instead of a[3].
            index = 1;

            attackuid = AP.INT(getBattleReplyItem(a, index++));
            if (attackuid > 0)
            {
                xs = getBattleReplyItem(a, index++) as ASObject;
                if (xs != null)
                {
                    attackName = AP.STR(xs["nickname"]);
                }
            }

            resistuid = AP.INT(getBattleReplyItem(a, index++));
            // A resister object is also expected when num is 4 and resistuid is exactly 0; a
            // negative resistuid never has one.
            if (resistuid > 0 || (num == 4 && resistuid == 0))
            {
                xs = getBattleReplyItem(a, index++) as ASObject;
                if (xs != null)
                {
                    resisterName = AP.STR(xs["nickname"]);
                }
            }

            // When this count is positive, the entry after it is stepped over without being read.
            n = AP.INT(getBattleReplyItem(a, index++));
            if (n > 0)
            {
                index++;
            }

            n = AP.INT(getBattleReplyItem(a, index++));
            if (n > 0)
            {
                index++;
            }

            attackSpeed = 0;
            attackHeroName = "";
            n = AP.INT(getBattleReplyItem(a, index++));
            if (n > 0)
            {
                xs = getBattleReplyItem(a, index++) as ASObject;
                if (xs != null)
                {
                    attackHeroName = AP.STR(xs["nickname"]);
                    attackSpeed = AP.INT(xs["speed"]);
                }
            }

            resistSpeed = 0;
            resisterHeroName = "";
            n = AP.INT(getBattleReplyItem(a, index++));
            if (n > 0)
            {
                xs = getBattleReplyItem(a, index++) as ASObject;
                if (xs != null)
                {
                    resisterHeroName = AP.STR(xs["nickname"]);
                    // The resister hero's speed comes from "speed", or else "resspeed", and stays
                    // 0 if neither key exists.
                    if (xs.ContainsKey("speed"))
                    {
                        resistSpeed = AP.INT(xs["speed"]);
                    }
                    else if (xs.ContainsKey("resspeed"))
                    {
                        resistSpeed = AP.INT(xs["resspeed"]);
                    }
                }
            }

            // After the optional entries, the cursor points at a nested array. Elements 1, 3 and 4
            // of it are read, hence the length check of 5.
            args = getBattleReplyItem(a, index) as object[];
            if (args == null || args.Length < 5)
            {
                return false;
            }

            xs = args[1] as ASObject;
            if (xs == null)
            {
                return false;
            }

            // p is assigned before the action arrays are checked, so a false return below can
            // still leave p filled.
            p = new BattleData();
            p.id = AP.INT(xs["id"]);
            p.type = AP.INT(xs["type"]);
            p.nexttime = AP.INT(xs["nexttime"]);
            p.round = AP.INT(xs["round"]);
            p.attackcid = AP.INT(xs["attackcid"]);
            p.attackhid = AP.INT(xs["attackhid"]);
            p.attacksoldiers = AP.STR(xs["attacksoldiers"]);
            p.attackpos = AP.STR(xs["attackpos"]);
            p.resistcid = AP.INT(xs["resistcid"]);
            p.resisthid = AP.INT(xs["resisthid"]);
            p.resistsoldiers = AP.STR(xs["resistsoldiers"]);
            p.resistpos = AP.STR(xs["resistpos"]);
            p.resistdefence = AP.STR(xs["resistdefence"]);
            p.wallhp = AP.INT(xs["wallhp"]);
            p.walllevel = AP.INT(xs["walllevel"]);
            p.fieldrange = AP.INT(xs["fieldrange"]);
            p.state = AP.INT(xs["state"]);
            p.level = AP.INT(xs["level"]);
            p.attackstartcid = AP.INT(xs["attackstartcid"]);
            p.resiststartcid = AP.INT(xs["resiststartcid"]);
            p.attackname = attackName;
            p.resistname = resisterName;
            p.attackuid = attackuid;
            p.resistuid = resistuid;
            p.attackSpeed = attackSpeed;
            p.resistSpeed = resistSpeed;
            p.attackhname = attackHeroName;
            p.resisthname = resisterHeroName;

            // Element 3 holds the attacker's actions. Entries that are not ASObject are skipped
            // rather than failing the call.
            objArray = args[3] as object[];
            if (objArray == null)
            {
                return false;
            }

            attackActions = new List<EnemyAction>();
            for (int i = 0; i < objArray.Length; i++)
            {
                xs = objArray[i] as ASObject;
                if (xs != null)
                {
                    action = new EnemyAction();
                    action.stype = AP.INT(xs["stype"]);
                    action.action = AP.INT(xs["action"]);
                    action.target = AP.INT(xs["target"]);
                    action.action2 = AP.INT(xs["action2"]);
                    action.target2 = AP.INT(xs["target2"]);
                    attackActions.Add(action);
                }
            }

            // If element 4 is missing here, attackActions has already been filled, although the
            // method returns false.
            objArray = args[4] as object[];
            if (objArray == null)
            {
                return false;
            }

            resisterActions = new List<EnemyAction>();
            for (int i = 0; i < objArray.Length; i++)
            {
                xs = objArray[i] as ASObject;
                // Only entries that carry an "isresist" key are kept; the key's value itself is
                // never read.
                if (xs != null && xs.ContainsKey("isresist"))
                {
                    action = new EnemyAction();
                    action.stype = AP.INT(xs["stype"]);
                    action.action = AP.INT(xs["action"]);
                    action.target = AP.INT(xs["target"]);
                    action.action2 = AP.INT(xs["action2"]);
                    action.target2 = AP.INT(xs["target2"]);
                    resisterActions.Add(action);
                }
            }

            return true;
        }

        private static object getBattleReplyItem(object[] a, int i)
        {
            return i < a.Length ? a[i] : (object)0;
        }
    }
}
