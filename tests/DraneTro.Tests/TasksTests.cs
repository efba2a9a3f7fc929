using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>
    /// One account panel on its own UI thread, its command open on the game stand-in's gateway and the
    /// global data loaded, as the session start leaves it (offline, so a task stops after one pass).
    /// </summary>
    public sealed class TasksFixture : IDisposable
    {
        public readonly GameServerFixture Server = new GameServerFixture();
        internal GameControl Panel;
        private Form form;

        public TasksFixture()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                form = new Form();
                Panel = new GameControl();
                form.Controls.Add(Panel);
                form.Load += (s, e) => ready.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne(10000);
            Panel.uid = 10001;
            Panel.sid = 1;
            Panel.passport = "player1";
            Set("host", Server.Host);
            Set("gamePath", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tasks_" + Guid.NewGuid().ToString("N"))).FullName + Path.DirectorySeparatorChar);
            DraneTro.Command.Command cmd = new DraneTro.Command.Command(Panel, "http://" + Server.Host + "/gateway/amf", "amfphp");
            cmd.uid = 10001;
            Set("cmd", cmd);
            Call("loadGlobalData");
        }

        internal void Set(string field, object value)
        {
            typeof(GameControl).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(Panel, value);
        }

        internal object Get(string field)
        {
            return typeof(GameControl).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Panel);
        }

        internal object Call(string name, params object[] args)
        {
            try
            {
                return typeof(GameControl).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                    .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(Panel, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// The task with these settings started on the worker its type is bound to (licensed or
        /// not) and left to end after its pass; the requests the stand-in answered meanwhile.
        /// </summary>
        internal string RunPass(AutoType at, string settings, bool licensed)
        {
            Set("isvip", licensed);
            GameControl.MyAutoThread mat = new GameControl.MyAutoThread(at, (ParameterizedThreadStart)Call("getThreadProc", at));
            mat.ConfigString = settings;
            int start = Server.Log.Length;
            mat.Start();
            Thread worker = (Thread)typeof(GameControl.MyAutoThread).GetField("_mythread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mat);
            Assert.True(worker.Join(30000), at + " did not end after its pass");
            return Server.Log.Substring(start);
        }

        public void Dispose()
        {
            form.Invoke(new Action(form.Close));
            Server.Dispose();
        }
    }

    /// <summary>
    /// Each timed task with a worker runs one pass against the game stand-in; what it sent is read
    /// from the stand-in's request log. A licensed pass sets the panel's licence state, as a refused
    /// licence stops the VIP-only tasks at their check.
    /// </summary>
    public class TasksTests : IClassFixture<TasksFixture>
    {
        private readonly TasksFixture f;

        public TasksTests(TasksFixture f)
        {
            this.f = f;
        }

        [Fact]
        public void Research_starts_a_configured_technology_below_its_target_where_the_city_has_an_academy()
        {
            string log = f.RunPass(AutoType.自动科技, Research(), true);

            Assert.Contains("dialog 38962 cid,bid,pos,kind,extra=[101,7,31,0,1] -> ok", log);
            Assert.DoesNotContain("extra=[101,7,31,0,2]", log);
            Assert.DoesNotContain("dialog 38768 cid,bid,pos,kind,extra=[102", log);
        }

        [Fact]
        public void A_VIP_only_task_stops_at_its_check_while_the_licence_is_refused()
        {
            Assert.Equal("", f.RunPass(AutoType.自动科技, Research(), false));
        }

        /// <summary>Farming to level 5 (the capital has 2), Drill to level 3 (it has 3).</summary>
        private static string Research()
        {
            ConfigTechnology ct = new ConfigTechnology();
            ct.TechnologyList.Add(new ConfigTechnology.ItemTechnology { techid = 1, techname = "Farming", destlevel = 5, priority = 1 });
            ct.TechnologyList.Add(new ConfigTechnology.ItemTechnology { techid = 2, techname = "Drill", destlevel = 3, priority = 2 });
            return ct.ToJsonString();
        }

        [Fact]
        public void The_stronghold_task_reads_its_settings_and_sends_nothing()
        {
            Assert.Equal("", f.RunPass(AutoType.据点战场, "[]", true));
        }

        [Fact]
        public void Training_runs_for_the_enabled_heroes_of_the_items_cities()
        {
            ConfigAutoUp cfg = new ConfigAutoUp { enabled = true, cityStr = "", speekHeroStr = "" };
            cfg.items.Add(new ConfigAutoUp.AutoUpHero { enabled = true, cid = 101, cname = "Capital", hid = 501, hname = "Hero A", lilong = 8, times = 1 });
            cfg.items.Add(new ConfigAutoUp.AutoUpHero { enabled = false, cid = 101, cname = "Capital", hid = 502, hname = "Hero B", lilong = 8, times = 1 });

            string log = f.RunPass(AutoType.自动历练, cfg.ToJsonString(), true);

            Assert.Contains("dialog 39776 cid,bid,pos,kind,extra=[101,11,71,10,501,101,1,8,0] -> ok", log);
            Assert.Contains("dialog 39806 cid,bid,pos,kind,extra=[101,11,71,8,501] -> ok", log);
            Assert.DoesNotContain(",502", log);
        }

        [Fact]
        public void Interior_cares_for_each_city_by_its_area_item_and_leaves_the_VIP_steps_while_the_licence_is_refused()
        {
            ConfigInterior cfg = Interior();

            string log = f.RunPass(AutoType.自动内政, cfg.ToJsonString(), false);

            Assert.Contains("global bonus.getRankKingReward [] -> ok", log);
            Assert.Contains("global 37846.39102 [101,3] -> ok", log);
            Assert.Contains("global 37846.39102 [102,0] -> ok", log);
            Assert.DoesNotContain("regularlySignIn", log);
            Assert.DoesNotContain("cureWoundedSoldier", log);
            Assert.DoesNotContain("largessHero", log);
            Assert.DoesNotContain("dialog 38656", log);
        }

        [Fact]
        public void Licensed_interior_rewards_the_merit_heroes_beside_the_garrison_ones_and_dispatches_a_hero_alone()
        {
            ConfigInterior cfg = Interior();
            cfg.KingReword = false;

            string log = f.RunPass(AutoType.自动内政, cfg.ToJsonString(), true);

            Assert.Contains("global set_hero_name.hero/hero/largessHero [101,502,2] -> ok", log);
            Assert.True(log.Contains("dialog 38656 cid,bid,pos,kind,extra=[101,8,65,6,501,104,1,3600,,,false] -> ok"), log);
            // a sign-in that the game answers with its receipt counts as done, so the next pass leaves it
            Assert.Contains("daliySign.regularlySignIn", log);
            object[] sign = { null };
            Assert.True((bool)f.Call("daliySign", sign), (string)sign[0]);
        }

        private static ConfigInterior Interior()
        {
            ConfigInterior cfg = new ConfigInterior
            {
                KingReword = true, DailyReword = true, cureWounded = true, AutoProtelMinxMin = 50, AutoProtelMinxMax = 95, FoodMin = 1000,
                PopleRate = 80, ZxHidString = "502", ZdHidString1 = "501", Zdmaxloy1 = 90, maxloy = 90,
                PzHidString = "501", PzCidString = "104,0", PzStayLong = 1, PzUserZZ = true,
            };
            cfg.Items.Add(new ConfigInterior.ItemInterior { Areaid = 101, type = 1 });
            cfg.Items.Add(new ConfigInterior.ItemInterior { Areaid = 102, type = 0 });
            return cfg;
        }

        [Fact]
        public void A_troop_takes_its_food_back_from_the_wild_marches_to_its_target_and_stores_the_food_again()
        {
            ConfigTroopStart cts = new ConfigTroopStart { tiliMin = 10 };
            // stopBeforEnd -11: the pause before the daily maintenance closes before it opens.
            cts.TroopList.Add(new ConfigTroopStart.TroopDetail
            {
                Enabled = true, cid = 101, canme = "Capital", hid = 501, hanme = "Hero A", tagCityStr = "104,0", troopStr = "1,100", resouceStr = "",
                type = 4, stopBeforEnd = -11, wildTypeStr = "", AutoHuiliang = true,
            });
            cts.ResouceCityList.Add(new ConfigTroopStart.CityResManager { cid = 101, canme = "Capital", zzCount = 10, wildres = 2101, foodcount = 9000, state = 1 });

            string log = f.RunPass(AutoType.自动出征, cts.ToJsonString(), false);

            string[] lines = log.Split('\n');
            int recall = Array.FindIndex(lines, l => l.Contains("global 37846.38512 [900,1021] -> ok"));
            int march = Array.FindIndex(lines, l => l.Contains("dialog 38656 cid,bid,pos,kind,extra=[101,8,65,6,501,104,4,0,1,100,,false] -> ok"));
            int store = Array.FindIndex(lines, l => l.Contains("dialog 38656 cid,bid,pos,kind,extra=[101,8,65,6,0,2101,1,0,"));
            Assert.True(recall >= 0 && march > recall && store > march, log);
        }

        [Fact]
        public void The_wild_scan_picks_the_nearest_squares_of_the_type_that_nobody_holds_and_passes_over_a_city_it_cannot_look_up()
        {
            object[] args = { 101, 5, false, 1, 10, 1, new List<int> { 1 }, 0, "", "", null, null };

            Assert.True((bool)f.Call("refreshWild", args), (string)args[11]);

            Assert.Equal("104", args[10]);

            // a free city of the listed type whose field the game does not answer for
            object[] cities = { 101, 15, false, 1, 10, 1, new List<int> { 0 }, 0, "", "1", null, null };
            Assert.False((bool)f.Call("refreshWild", cities));
            Assert.Contains("没有目标", (string)cities[11]);
            Assert.Contains("gai.gif [1012] -> fault", f.Server.Log);
        }

        [Fact]
        public void Recruiting_hires_the_inn_heroes_and_drafts_with_free_collection_only_where_the_rates_were_read()
        {
            ConfigHeroSoilder cfg = new ConfigHeroSoilder { enabled1 = true, enabled2 = true, autoRateProtect = true };
            cfg.items.Add(new ConfigHeroSoilder.ItemSoilder { cid = 101, cname = "Capital", sid = 2, sname = "Archer", CountPerQueue = 100, type = "征兵", typeid = 1, needMinCount = "400", NeedLevel = "3" });

            string log = f.RunPass(AutoType.招募兵将, cfg.ToJsonString(), true);

            Assert.Contains("dialog 39536 cid,bid,pos,kind,extra=[101,10,61,0,801] -> ok", log);
            string rate = "global set_city_product_rate.set_city/city/set_city_product_rate ";
            int free = log.IndexOf(rate + "[101,-100,-100,-100,-100] -> ok");
            int draft = log.IndexOf("dialog 40210 cid,bid,pos,kind,extra=[101,9,51,0,true,1,5,2,100,false] -> ok");
            int restore = log.IndexOf(rate + "[101,50,60,70,80] -> ok");
            Assert.True(free >= 0 && draft > free && restore > draft, log);
            Assert.Contains("dialog 40210 cid,bid,pos,kind,extra=[102,", log);
            Assert.DoesNotContain(rate + "[102", log);
        }

        [Fact]
        public void King_tasks_claim_finished_rewards_skip_goals_without_text_and_hand_monster_goals_to_the_troops()
        {
            ConfigTasking cfg = new ConfigTasking { KingTaskEnabled = true, BatteTaskEnabled = true };

            string log = f.RunPass(AutoType.任务设置, cfg.ToJsonString(), true);

            Assert.Contains("global 37136.42110 [701,70] -> ok", log);
            Assert.Contains("global 37136.41988 [6] -> ok", log);
            GameControl.TaskwildTag tag = Assert.Single(((List<GameControl.TaskwildTag>)f.Get("taskWilds")));
            Assert.Equal(6, tag.wildType);
            Assert.Equal(30, tag.wildlevel);
        }
    }
}
