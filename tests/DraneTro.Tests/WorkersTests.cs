using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>
    /// The timed tasks of GameControl.Workers.cs, each run for one pass on the shared account panel
    /// (TasksFixture); what a pass sent is read from the stand-in's log, what it saved from the
    /// task's settings file.
    /// None of these tasks is VIP-only, so they run with the licence refused.
    /// </summary>
    public class WorkersTests : IClassFixture<TasksFixture>
    {
        private readonly TasksFixture f;

        public WorkersTests(TasksFixture f)
        {
            this.f = f;
        }

        /// <summary>The settings the task saved back (its file is "delay,settings").</summary>
        private string Saved(AutoType at)
        {
            string line = (string)f.Call("getCommandFromFile", (string)f.Get("gamePath") + (int)at + ".ini");
            return line.Substring(line.IndexOf(',') + 1);
        }

        [Fact]
        public void Troop_spring_dispatches_the_soldiers_a_city_can_spare_to_the_target_city()
        {
            ConfigTroopSpring cts = new ConfigTroopSpring();
            // The capital holds 800 soldiers: 300 leave it with 500 >= 400, while 300 more would
            // leave it with fewer than the second record's 600.
            cts.tslist.Add(new ConfigTroopSpring.TroopSpring { tagcid = 300200, tagname = "A", troopCountPerCity = 300, foodcount = 1000, beforeScoend = 77, troopsCount = 400, exceptCityStr = "" });
            cts.tslist.Add(new ConfigTroopSpring.TroopSpring { tagcid = 300201, tagname = "B", troopCountPerCity = 300, foodcount = 1000, beforeScoend = 78, troopsCount = 600, exceptCityStr = "" });

            string log = f.RunPass(AutoType.自动养兵, cts.ToJsonString(), false);

            Assert.Contains("dialog 38656 cid,bid,pos,kind,extra=[101,8,65,6,0,300200,1,77,", log);
            Assert.DoesNotContain(",300201,1,78,", log);
        }

        [Fact]
        public void Auto_build_raises_the_batch_kind_builds_at_the_empty_place_and_marks_the_reached_order_complete()
        {
            ConfigBuild cts = new ConfigBuild();
            cts.Batlist.Add(new ConfigBuild.ItemBuild1 { cid = 101, cname = "Capital", bid = 2, taglevel = 5, count = 1, priority = 1 });
            cts.Onelist.Add(new ConfigBuild.ItemBuild { cid = 101, cname = "Capital", bid = 6, taglevel = 5, x = 1, y = 1, priority = 1 });
            cts.Onelist.Add(new ConfigBuild.ItemBuild { cid = 101, cname = "Capital", bid = 16, taglevel = 1, x = 3, y = 4, priority = 2 });

            string log = f.RunPass(AutoType.自动建设, cts.ToJsonString(), false);

            // The level-3 伐木场 at 1,2 goes up, the 马厩 is built at 3,4; the 官府 stands at level 5.
            Assert.Contains("global 37846.38680 [101,false,1,2,2] -> ok", log);
            Assert.Contains("global 37846.38680 [101,true,3,4,16] -> ok", log);
            ConfigBuild after = new ConfigBuild(Saved(AutoType.自动建设));
            Assert.True(after.Onelist[0].IsComplete);
            Assert.False(after.Onelist[1].IsComplete);
            Assert.False(after.Batlist[0].IsComplete);
        }

        [Fact]
        public void Wild_get_starts_gathering_on_a_held_field_and_sends_the_due_troop_to_its_preset_place()
        {
            ConfigWildGet cts = new ConfigWildGet();
            cts.getLong = 2;
            cts.items.Add(new ConfigWildGet.WGTroop { enabled = true, cid = 101, cname = "Capital", hid = 501, hname = "Hero A", troopStr = "1,1,100", wildStr = "", PresePosStr = "250,260", nexttime = 0 });

            string log = f.RunPass(AutoType.占领采集, cts.ToJsonString(), false);

            Assert.Contains("global 37846.38552 [12345] -> ok", log);
            Assert.Contains(",501,260250,4,0,1,1,100,,false] -> ok", log);
            Assert.True(new ConfigWildGet(Saved(AutoType.占领采集)).items[0].nexttime > 0);
        }

        [Fact]
        public void Auto_strengthen_repairs_the_worn_pieces_of_the_chosen_heroes_in_the_smithy_city()
        {
            ConfigQiangHua cts = new ConfigQiangHua();
            cts.enabledXiu = true;
            cts.cityTiejiang = 102;
            cts.hidStr = "501";
            cts.cidStr = "101";

            string log = f.RunPass(AutoType.自动强化, cts.ToJsonString(), false);

            // Piece 7001 is at 500 of 1000, 7002 is whole.
            Assert.Contains("global ArmorService.repairArmorByHeroID [102,501,7001] -> ok", log);
        }

        [Fact]
        public void Warning_raises_the_alarm_for_an_enemy_troop_on_its_way_but_not_for_excepted_or_returning_ones()
        {
            object alarm = Activator.CreateInstance(typeof(GameControl).GetNestedType("WarnConfig", BindingFlags.NonPublic), true);
            f.Set("waring_tool", alarm);
            ConfigWarning cts = new ConfigWarning();
            cts.attackHoursMax = 2;
            cts.exceptUserNames = "Friend";

            f.RunPass(AutoType.报警设置, cts.ToJsonString(), false);

            Assert.Equal(new List<int> { 9001 }, (List<int>)alarm.GetType().GetField("EnemyList").GetValue(alarm));
            TextBox enemyBox = (TextBox)f.Get("textBox1");
            string enemys = (string)f.Panel.Invoke(new Func<string>(() => enemyBox.Text));
            Assert.Contains("Raider", enemys);
            Assert.DoesNotContain("Friend", enemys);
        }

        [Fact]
        public void Fenghuo_attacks_the_first_reached_camp_of_its_range_and_moves_on()
        {
            ConfigFenghuo cts = new ConfigFenghuo { cid = 101, name = "Capital", hid = 501, hname = "Hero A", startIndex = 2, endindex = 4, count = 5, troopString = "1,1,100" };

            string log = f.RunPass(AutoType.烽火征途, cts.ToJsonString(), false);

            Assert.Contains("global battleFieldPhalanxAction.fh_saveUserFengHuoTroopInfo [501,1,1,100] -> ok", log);
            Assert.Contains("global battleFieldPhalanxAction.fh_startPvePhalanxAttack [2,1,2] -> ok", log);
            // Camp 3 is the last one reached (the battle stands at 3), camp 4 is not.
            ConfigFenghuo after = new ConfigFenghuo(Saved(AutoType.烽火征途));
            Assert.Equal(3, after.curIndex);
            Assert.Equal(1, after.curTime);
        }
    }
}
