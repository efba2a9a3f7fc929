using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rControls;
using DraneTro.rObjects;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>
    /// The one-key jobs of the 一键 page. Each test runs the job's worker on this thread as its
    /// button would (behind the licence check, which the stand-in refuses), with a GameControl whose
    /// command is open on the game stand-in. The job's settings dialog opens with the settings
    /// saved beside the account, as the last OK left them, and is confirmed; the gateway's log
    /// shows what the job sent.
    /// </summary>
    public class OneKeyTests : IClassFixture<GameServerFixture>
    {
        private const BindingFlags Member = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly GameServerFixture server;
        private readonly Xunit.Abstractions.ITestOutputHelper output;

        public OneKeyTests(GameServerFixture server, Xunit.Abstractions.ITestOutputHelper output)
        {
            this.server = server;
            this.output = output;
        }

        private GameControl NewPanel()
        {
            string dir = Path.Combine(Path.GetTempPath(), "OneKeyTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            DBOpration.IniConncectionString(Path.Combine(dir, "cache.db"));
            GameControl gc = new GameControl();
            IntPtr handle = gc.Handle;
            gc.uid = 10001;
            gc.sid = 1;
            DraneTro.Command.Command cmd = new DraneTro.Command.Command(gc, "http://" + server.Host + "/gateway/amf", "amfphp");
            cmd.uid = gc.uid;
            Set(gc, "cmd", cmd);
            Set(gc, "passport", "player1");
            Set(gc, "host", server.Host);
            Set(gc, "gamePath", dir + Path.DirectorySeparatorChar);
            Set(gc, "_isonline", true);
            return gc;
        }

        private static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, Member).SetValue(o, value);
        }

        private static object Get(object o, string field)
        {
            return o.GetType().GetField(field, Member).GetValue(o);
        }

        /// <summary>The settings a dialog finds in the account folder (where its OK keeps them).</summary>
        private static void Saved(GameControl gc, string dialog, object settings)
        {
            File.WriteAllText(Path.Combine((string)Get(gc, "gamePath"), dialog + ".config"), Serial.JsonSerialize(settings));
        }

        /// <summary>
        /// Runs a job on this thread; each dialog it opens is confirmed with OK (and cancelled if
        /// OK refuses), each message box closed. Returns what the job showed: the warnings of
        /// refused dialogs, "shown " and the text of a text window, "closed " and a message box.
        /// </summary>
        private List<string> Run(Action job)
        {
            List<string> seen = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only this thread's windows: other tests show theirs at the same time.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Visible && f.Modal).ToList())
                {
                    aDialog d = f as aDialog;
                    if (d == null)
                    {
                        seen.Add("closed " + f.GetType().Name);
                        f.Close();
                        continue;
                    }
                    if (d is aFormText)
                        seen.Add("shown " + ((aFormText)d).Content);
                    d.btnOK_Click(null, EventArgs.Empty);
                    if (d.DialogResult != DialogResult.OK)
                    {
                        seen.Add(d.WarinText);
                        d.btnCancel_Click(null, EventArgs.Empty);
                    }
                }
            };
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            foreach (string r in seen) output.WriteLine("dialog: " + r);
            return seen;
        }

        private static string Shown(GameControl gc)
        {
            return ((RichTextBox)Get(gc, "rtb")).Text;
        }

        /// <summary>Gateway log lines written while the job ran.</summary>
        private string LogOf(Action job)
        {
            int start = server.Log.Length;
            job();
            string log = server.Log.Substring(start);
            output.WriteLine(log);
            return log;
        }

        private static void Invoke(GameControl gc, string method, params object[] args)
        {
            typeof(GameControl).GetMethod(method, Member).Invoke(gc, args);
        }

        [Fact]
        public void Bag_items_are_used_as_often_as_the_settings_say()
        {
            GameControl gc = NewPanel();
            Saved(gc, "bOneKeyOpGoods", new bOneKeyOpGoods.ConfigOpGoods { opType = 0, count = 3, sgoods = new List<goods> { new goods { gid = 9001 } } });

            List<string> seen = null;
            string log = LogOf(() => seen = Run(() => Invoke(gc, "OneKeyOpen", new object[] { new[] { "button41", "一键物品" } })));

            Assert.Empty(seen);
            Assert.Equal(3, log.Split('\n').Count(l => l.Contains("global baseCmd.UseBaoWu [9001] -> ok")));
            Assert.DoesNotContain("9002", log);
        }

        [Fact]
        public void Selling_sends_no_more_than_the_bag_holds()
        {
            GameControl gc = NewPanel();
            // The bag holds 5 of item 9001; the target asks for 999.
            Saved(gc, "bOneKeyOpGoods", new bOneKeyOpGoods.ConfigOpGoods { opType = 2, count = 999, sellcid = 101, sgoods = new List<goods> { new goods { gid = 9001 } } });

            string log = LogOf(() => Run(() => Invoke(gc, "OneKeyOpen", new object[] { new[] { "button41", "一键物品" } })));

            Assert.Contains("global CopyService.sellGoods [101,9001,5] -> ok", log);
            Assert.Equal(1, log.Split('\n').Count(l => l.Contains("CopyService.sellGoods")));
        }

        [Fact]
        public void With_the_licence_refused_the_button_stops_at_the_check()
        {
            GameControl gc = NewPanel();

            List<string> shown = null;
            string log = LogOf(() => shown = Run(() => Invoke(gc, "button41_Click", (Button)Get(gc, "button41"), EventArgs.Empty)));

            Assert.Equal("", log);
            Assert.StartsWith("closed ", Assert.Single(shown));
        }

        [Fact]
        public void Report_deletion_deletes_the_listed_reports_of_the_chosen_kind()
        {
            GameControl gc = NewPanel();

            string log = LogOf(() => Invoke(gc, "threadDelReport", new object[] { new object[] { -1, "全部战报" } }));

            Assert.Contains("global pubsrv1.delReport [[71,72],-1,0] -> ok", log);
            Assert.Contains("49104", Shown(gc));
        }

        [Fact]
        public void A_refused_report_deletion_is_reported_as_a_failure()
        {
            GameControl gc = NewPanel();

            string log = LogOf(() => Invoke(gc, "threadDelReport", new object[] { new object[] { 1, "战报类型1" } }));

            Assert.Contains("global pubsrv1.delReport [[73],1,0] -> fault", log);
            Assert.Contains("49122", Shown(gc));
            Assert.DoesNotContain("49104", Shown(gc));
        }

        [Fact]
        public void Food_cycle_takes_back_food_sales_marches_to_eat_it_and_relists_the_surplus()
        {
            GameControl gc = NewPanel();
            // The capital holds 8000 food and has two queued food sales of 6000 and one wood sale.
            Saved(gc, "bOneKeyHuiLiangTroop", new bOneKeyHuiLiangTroop.HuiLiangTroopConfig { scid = 101, foodTack = 10000, hids = "", fanfu = 2, tagcid = 300300, sttartType = 1, troopStr = "1,1,100", resouceStr = "" });

            string log = LogOf(() => Run(() => Invoke(gc, "OneKeyFoodStartTroop", "btFoodStartTroop")));

            Assert.Contains("dialog buildTask@sellrecall cid,bid,pos,kind,extra=[101,13,22,0,61] -> ok", log);
            Assert.Contains("dialog buildTask@sellrecall cid,bid,pos,kind,extra=[101,13,22,0,62] -> ok", log);
            Assert.DoesNotContain("extra=[101,13,22,0,63]", log);
            Assert.Equal(2, log.Split('\n').Count(l => l.Contains("dialog 38656") && l.Contains(",0,300300,1,0,1,1,100,")));
            Assert.Contains("dialog buildTask@selltoUser cid,bid,pos,kind,extra=[101,13,22,0,0,3000,360,1,1] -> ok", log);
        }

        [Fact]
        public void Dropping_fields_ends_gathering_and_gives_up_the_chosen_city_s_field()
        {
            GameControl gc = NewPanel();
            Saved(gc, "bOneKeyDropWild", new bOneKeyDropWild.DropWildConfig { Dropcitys = "101", GroupDrop = false });

            string log = LogOf(() => Run(() => Invoke(gc, "OneKeyDropWild", new object[] { null })));

            Assert.Contains("global 37846.38452 [12345] -> ok", log);
            Assert.Contains("global 37846.38484 [101,12345] -> ok", log);
        }

        [Fact]
        public void Hero_items_are_given_to_the_chosen_hero_as_often_as_set()
        {
            GameControl gc = NewPanel();
            Saved(gc, "bOneKeyWeiyao", new bOneKeyWeiyao.WeiYaoConfig { yaoName = "Grain Pack", type = 0, count = 2, herosStr = new List<ItemHero> { new ItemHero { cid = 101, hid = 501 } } });

            string log = LogOf(() => Run(() => Invoke(gc, "OneKeyWeiyao", new object[] { new[] { "btOneKeyWeiyao", "一键喂药" } })));

            Assert.Equal(2, log.Split('\n').Count(l => l.Contains("global 33842.city.runTianshu [city.runTianshu,101,501,9001,501] -> ok")));
        }

        [Fact]
        public void Hero_levels_stop_at_the_refused_upgrade_and_free_points_go_to_the_chosen_attribute()
        {
            GameControl gc = NewPanel();
            // Hero 503 of Riverside, level 10 with 7 points placed: 3 are free.
            Saved(gc, "bOneKeyUpHero", new bOneKeyUpHero.UpHeroConfig { AddPointType = 1, herosStr = new List<ItemHero> { new ItemHero { cid = 102, hid = 503 } } });

            string log = LogOf(() => Run(() => Invoke(gc, "btUpHero_Proc", new object[] { new[] { "btUpHero", "一键武将升级" } })));

            Assert.Contains("global upgradeHero.hero/hero/upgradeHero [102,503] -> fault", log);
            Assert.Contains("global 39338.39646 [102,503,22,36,22] -> ok", log);
        }

        [Fact]
        public void Market_buying_buys_the_set_amounts_in_each_chosen_city_for_each_round()
        {
            GameControl gc = NewPanel();
            Saved(gc, "bDoKeyBuyResouce", new bDoKeyBuyResouce.BuyResouceConfig { citys = "101", food = 1000, wood = 2000, rock = 0, iron = 0, type = 0, loop = 2 });

            string log = LogOf(() => Run(() => Invoke(gc, "btResBuy_Proc", (Button)Get(gc, "btResBuy"))));

            Assert.Equal(2, log.Split('\n').Count(l => l.Contains("dialog DIALOG_MERCHANT_BUY_RES|DIALOG_XML cid,bid,pos,kind,extra=[101,13,22,0,1000,2000,0,0,1,0] -> ok")));
        }

        [Fact]
        public void Battlefield_invite_invites_each_listed_player_and_mails_the_invited()
        {
            GameControl gc = NewPanel();
            Set(gc, "username", "Lord1");
            Set(gc, "battlefieldid", 77);
            ((TextBox)Get(gc, "textBox4")).Text = "Stranger, Foe";

            string log = LogOf(() => Invoke(gc, "button49_Click", null, EventArgs.Empty));

            Assert.Contains("global pvpBattle.inviteBattleUser [77,Foe,Lord1] -> ok", log);
            Assert.Contains("global Mall.Send [Lord1,Foe,", log);
            Assert.Contains("global pvpBattle.inviteBattleUser [77,Stranger,Lord1] -> fault", log);
            Assert.DoesNotContain("Mall.Send [Lord1,Stranger", log);
        }

        [Fact]
        public void Soldier_census_lists_each_city_s_barracks()
        {
            GameControl gc = NewPanel();

            List<string> shown = Run(() => Invoke(gc, "threadGetSoilderQueue", new object[] { null }));

            string text = Assert.Single(shown.Where(x => x.StartsWith("shown ")));
            Assert.Contains("Capital", text);
            Assert.Contains("Riverside", text);
            Assert.Contains("Spearman", text);
        }

        [Fact]
        public void Rank_search_lists_the_heroes_of_the_ranking_with_their_wisdom()
        {
            GameControl gc = NewPanel();

            List<string> shown = null;
            string log = LogOf(() => shown = Run(() => Invoke(gc, "threadSearchHero", new object[] { new object[] { "0,0,0,0,0,0,10", "" } })));

            Assert.Equal(1, log.Split('\n').Count(l => l.Contains("global rank.getHeroRankList")));
            string text = Assert.Single(shown.Where(x => x.StartsWith("shown ")));
            Assert.Contains("Guan", text);
            Assert.Contains("Zhang", text);
        }
    }
}
