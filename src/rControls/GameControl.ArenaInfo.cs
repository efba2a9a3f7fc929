/*
 * Queries the game server for arena data and turns the loosely typed replies into rObjects.jjcInfo
 * and rObjects.jjcEnemy values. Each method makes one sendGlobalCommand1 call, then walks the
 * reply as nested object arrays and ASObject maps, reading each field through AP.INT or AP.STR.
 * loadArenaBattleInitData handles the home-server reply. initCrossAssembleInfo and
 * getCrossArenaRankReward send the same two command arguments with a different extra argument, and
 * they expect their payload one level deeper, inside element 1 of the reply. Each method reports
 * failure with false.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FluorineFx;
namespace DraneTro.rControls {
  partial class GameControl {
    [MethodImpl(MethodImplOptions.NoInlining)]
    bool loadArenaBattleInitData(out rObjects.jjcInfo jjci, out List<rObjects.jjcEnemy> jjces, out string err) {
      // Both outputs are created before any call, so callers get an empty list and a default info
      // object even when the method returns false.
      jjces = new List<rObjects.jjcEnemy>();
      jjci = new rObjects.jjcInfo();

      object ajx = null;
      // The reply is parsed only if sendGlobalCommand1 reports success; otherwise err keeps the
      // value that call set and the method falls through to return false.
      if (sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42508), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42912), out ajx, out err)) {
        object[] jsdses = ajx as object[]; rObjects.jjcEnemy jjce;

        // The home-server reply must be an array of at least four elements: element 0 holds the
        // player's standing and element 3 the opponent list, while elements 1 and 2 are not read
        // here. A shorter or non-array reply returns false.
        if (jsdses != null && jsdses.Length >= 4) {
          ASObject acso = jsdses[0] as ASObject;
          // If element 0 is not an ASObject, jjci keeps its defaults, but the method still goes on
          // and can return true.
          if (acso != null) {
            jjci.maxwin = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42980)]);
            jjci.maxrank = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42962)]);
            jjci.next_challenge_time = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42996)]);
            jjci.next_refresh_time = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43038)]);
            jjci.count = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)]);
            jjci.uid = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37104)]);
            jjci.rank = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36886)]);
            jjci.leavingtime = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43076)]);
          }
          object[] ojs = jsdses[3] as object[];
          if (ojs != null) {
            // Entries that are not ASObject are skipped, so a list of five entries with one bad
            // entry yields four opponents, kept in the server's order.
            for (int i = 0; i < ojs.Length; i++) {
              acso = ojs[i] as ASObject;
              if (acso != null) {
                jjce = new rObjects.jjcEnemy();
                jjce.rank = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36886)]);
                jjce.uid = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37104)]);
                jjce.rewardid = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43102)]);
                jjce.count = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)]);
                jjce.level = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33956)]);
                jjce.endtime = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37190)]);
                jjce.getRewardTime = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43122)]);
                jjce.username = AP.STR(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(38136)]);
                jjce.rewardname = AP.STR(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43152)]);
                jjce.base1 = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43176)]);
                jjce.kingLevel = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43188)]);
                jjce.canGetRewardCount = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43210)]);
                jjces.Add(jjce);
              }
            }
          }
          // True means only that the reply had the expected outer shape; a missing info object or
          // opponent list is not treated as an error.
          return true;
        }
      }
      return false;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    bool initCrossAssembleInfo(out rObjects.jjcInfo jjci, out List<rObjects.jjcEnemy> jjces, out string err) {
      jjces = new List<rObjects.jjcEnemy>();
      jjci = new rObjects.jjcInfo();

      object ajx = null;
      // Uses the same two command arguments as getCrossArenaRankReward; only the fifth argument
      // differs between the two calls.
      if (sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42574), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42610), out ajx, out err, X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43248))) {
        object[] jsds = ajx as object[];
        // The cross-server reply wraps its payload: element 1 of the reply must itself be an array
        // holding at least three elements, with info at index 0 and opponents at index 2, not 3 as
        // on the home server.
        if (jsds == null || jsds.Length < 2) return false;
        object[] jsdses = jsds[1] as object[]; rObjects.jjcEnemy jjce;

        if (jsdses != null && jsdses.Length >= 3) {
          ASObject acso = jsdses[0] as ASObject;
          if (acso != null) {
            // The info keys match those read in loadArenaBattleInitData, with curwin as the only
            // extra field.
            jjci.maxwin = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42980)]);
            jjci.maxrank = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42962)]);
            jjci.next_challenge_time = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42996)]);
            jjci.next_refresh_time = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43038)]);
            jjci.count = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)]);
            jjci.uid = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37104)]);
            jjci.rank = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36886)]);
            jjci.leavingtime = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43076)]);
            jjci.curwin = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43294)]);
          }
          object[] ojs = jsdses[2] as object[];
          if (ojs != null) {
            for (int i = 0; i < ojs.Length; i++) {
              acso = ojs[i] as ASObject;
              if (acso != null) {
                jjce = new rObjects.jjcEnemy();
                jjce.rank = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36886)]);
                jjce.uid = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37104)]);
                jjce.rewardid = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43102)]);
                jjce.count = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)]);
                jjce.level = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33956)]);
                jjce.endtime = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37190)]);
                jjce.getRewardTime = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43122)]);
                jjce.username = AP.STR(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(38136)]);
                jjce.rewardname = AP.STR(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43152)]);
                jjce.base1 = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43176)]);
                jjce.kingLevel = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43188)]);
                jjce.canGetRewardCount = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43210)]);
                // Besides the fields shared with home-server opponents, cross-server entries also
                // carry localUid, corssUid and servername.
                jjce.localUid = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43310)]);
                jjce.corssUid = AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43330)]);
                jjce.servername = AP.STR(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43350)]);
                jjces.Add(jjce);
              }
            }
          }
          return true;
        }
      }
      return false;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    bool getCrossArenaRankReward(out string err) {
      object ajx = null;
      if (sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42574), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42610), out ajx, out err, X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(43374))) {
        object[] jsds = ajx as object[];
        // The reward reply is nested two levels deep: the entry read is reply[1][1][0], and each
        // level must be an array long enough to index, or the method returns false with err as
        // sendGlobalCommand1 left it.
        if (jsds == null || jsds.Length < 2) return false;
        object[] jsdsr = jsds[1] as object[];
        if (jsdsr == null || jsdsr.Length < 2) return false;
        object[] jsdses = jsdsr[1] as object[];

        bool i = jsdses != null && jsdses.Length >= 1;

        if (i) {
          object os = jsdses[0];
          ASObject acso = os as ASObject;

          // On success err is reused to carry a message rather than an error: the format string is
          // filled with a string field and a number field taken from the first reward entry.
          err = string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42738), AP.STR(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33886)]), AP.INT(acso[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)]));
          return true;
        }
      }
      // False here covers both a failed command and a successful command whose reply holds no
      // reward entry.
      return false;
    }
  }
}
