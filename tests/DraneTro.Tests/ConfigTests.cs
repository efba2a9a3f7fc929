using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.Frm;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;
using Xunit;

namespace DraneTro.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// For each task type with settings: a config holding non-default values, written the way
        /// a settings dialog hands it back, and the parse the task's worker and grid apply to the
        /// saved text (TryParse, OkFormat), written again.
        /// </summary>
        internal static readonly Dictionary<AutoType, Tuple<Func<string>, Func<string, FormatState>, Func<string, string>>> saved =
            new Dictionary<AutoType, Tuple<Func<string>, Func<string, FormatState>, Func<string, string>>>
        {
            { AutoType.自动养兵, T(() => { var c = new ConfigTroopSpring { isZhanluan = true, ZhanluanCitys = "1|2", ttlPerZCity = 3, countPerMyCity = 4, sid = 5, scount = 6, excptCity = "7", excptHeros = "8" };
                c.tslist.Add(new ConfigTroopSpring.TroopSpring { tagcid = 9, tagname = "甲", troopCountPerCity = 10, foodcount = 11, beforeScoend = 12, offsetmax = 13, troopsCount = 14, exceptCityStr = "15" }); return c.ToJsonString(); },
                ConfigTroopSpring.OkFormat, s => { ConfigTroopSpring c; ConfigTroopSpring.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.自动出征, T(() => { var c = new ConfigTroopStart { selectWildStr = "1,2", areaWildR = 3, tiliMin = 4, firstWildGet = true, AutoCheckForeler = true, autoUpheros = true, reflashWild = 5, wildMaxCount = 6, autoFulu = true, fuluFiler = "1,2,3,4", exceptShaoshu = true };
                c.TroopList.Add(new ConfigTroopStart.TroopDetail { Enabled = true, cid = 7, canme = "甲", hid = 8, hanme = "乙", tagCityStr = "", autoWild = 1, troopStr = "1,2,3", resouceStr = "", junqi = true, space = 9, type = 4, lastwar = 9876543210L, lastReflash = 9876543211L, AutoHuiliang = true, wildTypeStr = "[]", fastfitght = true, canish = true, exEndhuanclose = true });
                c.ResouceCityList.Add(new ConfigTroopStart.CityResManager { cid = 10, canme = "丙", zzCount = 11, wildres = 12, foodcount = 13, state = 2 }); return c.ToJsonString(); },
                ConfigTroopStart.OkFormat, s => { ConfigTroopStart c; ConfigTroopStart.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.自动内政, T(() => { var c = new ConfigInterior { KingReword = true, autoUnion = true, aUnionbao = 1, aUnionbuild = 2, AutoProtelMinxMin = 3, AutoProtelMinxMax = 4, FoodMin = 5, PopleRate = 6, maxloy = 7, ZxHidString = "8,9", Zdmaxloy1 = 10, PzCidString = "11", PzStayLong = 12, PzUserZZ = true };
                c.Items.Add(new ConfigInterior.ItemInterior { Areaid = 13, type = 2 }); return c.ToJsonString(); },
                ConfigInterior.OkFormat, s => { ConfigInterior c; ConfigInterior.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.自动科技, T(() => { var c = new ConfigTechnology { autofast = true };
                c.TechnologyList.Add(new ConfigTechnology.ItemTechnology { IsComplete = true, destlevel = 5, priority = 2, techid = 7, techname = "甲" }); return c.ToJsonString(); },
                ConfigTechnology.OkFormat, s => { ConfigTechnology c; ConfigTechnology.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.自动建设, T(() => { var c = new ConfigBuild { isOneCut = true, autofast = true };
                c.Onelist.Add(new ConfigBuild.ItemBuild { cid = 1, cname = "甲", bid = 2, taglevel = 3, x = 4, y = 5, priority = 2 });
                c.Batlist.Add(new ConfigBuild.ItemBuild1 { IsComplete = true, cid = 6, cname = "乙", bid = 7, taglevel = 8, count = 9, priority = 1 }); return c.ToJsonString(); },
                ConfigBuild.OkFormat, s => { ConfigBuild c; ConfigBuild.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.招募兵将, T(() => { var c = new ConfigHeroSoilder { enabled1 = true, iTong = 1, iZheng = 2, iYong = 3, iZili = 4, MaxLevel = 5, enabled2 = true, autoChangeHero = true, autoArmor = true, autoArmorString = "(rid1:1,rid2:2),", autoArmorLevel = 6, autoChangeHeroLastWLevel = "7" };
                c.items.Add(new ConfigHeroSoilder.ItemSoilder { cid = 8, cname = "甲", sid = 9, sname = "乙", CountPerQueue = 10, TotelHours = 11, isDoubledResouce = true, type = "长枪兵", typeid = 4, needMinCount = "12", NeedLevel = "13" }); return c.ToJsonString(); },
                ConfigHeroSoilder.OkFormat, s => { ConfigHeroSoilder c; ConfigHeroSoilder.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.剧情战场, T(() => { var c = new ConfigWarBook { autoQinzhan = true, yaoQing = "甲", shiHerJin = 1, startHour = 2, endHour = 3, tottl = 4, battleid = 5, state = 6, HuiLiangCount = 7, HuiLiangPos = 8, HuiLiangZZcount = 9 };
                var b = new ConfigWarBook.itemBattle { bid = 1001, cid = 10, cname = "乙", hid = 11, hname = "丙", blevel = 12, justRenWuHero = 1, mytroops = "1,2,3", yjtroops = "", Lings = 13, FastTtl = 14, EventTtl = 15, pathIndex = 16, battleid = 17, EventCan = 18, DayReg = 9876543210L, FastCan = 19 };
                b.SetFastPE(20); b.SetEventPD(21); c.items.Add(b); return c.ToJsonString(); },
                ConfigWarBook.OkFormat, s => { ConfigWarBook c; ConfigWarBook.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.自动历练, T(() => { var c = new ConfigAutoUp { enabled = true, speekHeroStr = "1", cityStr = "2" };
                c.items.Add(new ConfigAutoUp.AutoUpHero { enabled = true, cid = 3, cname = "甲", hid = 4, hname = "乙", type = 1, lilong = 5, takeyuanbao = 6, times = 7, timecan = 8 }); return c.ToJsonString(); },
                ConfigAutoUp.OkFormat, s => { ConfigAutoUp c; ConfigAutoUp.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.占领采集, T(() => { var c = new ConfigWildGet { wildStr = "1,2", stlevel = 3, etlevel = 4, wildR = 5, wildcount = 6, ruplevel = 7, autoRup = true, getLong = 8, troopCount = 9, exceptShaoshu = true };
                c.items.Add(new ConfigWildGet.WGTroop { enabled = true, cid = 10, cname = "甲", hid = 11, hname = "乙", troopStr = "1,2,3", wildStr = "4", PresePosStr = "5", PreseValueDay = 9876543210L, nexttime = 9876543211L }); return c.ToJsonString(); },
                ConfigWildGet.OkFormat, s => { ConfigWildGet c; ConfigWildGet.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.战斗指挥, T(() => { var c = new ConfigWarOpration { isDefultAuto = true, isDefultAutoStr = "甲" };
                c.items.Add(new ConfigWarOpration.ItemWoObject { cid = 1, name = "乙", ftunbin = true, fbeforeSconds = 2, fcount = 3, fanZl1 = true, fanZl1Str = "丙", Yd = true, YdStr = "丁" }); return c.ToJsonString(); },
                ConfigWarOpration.OkFormat, s => { ConfigWarOpration c; ConfigWarOpration.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.自动强化, T(() => { var c = new ConfigQiangHua { enabledQiang = true, enabledXiu = true, cityMajiu = 1, cityMajiuName = "甲", cityTiejiang = 2, cityTiejiangName = "乙", hidStr = "3", cidStr = "4" };
                c.Items.Add(new ConfigQiangHua.ItemQiangHua { daoju1 = true, formtime = "1:2:3", jianege = 5, Totletime = 6, maxlevel = 7, sid = 8, sname = "丙", partid = 9 });
                c.Items1.Add(new ConfigQiangHua.item1Tao { name = "丁", paramentStr = "(rid1:1,rid2:2)," }); return c.ToJsonString(); },
                ConfigQiangHua.OkFormat, s => { ConfigQiangHua c; ConfigQiangHua.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.报警设置, T(() => new ConfigWarning { Weioutline = true, warningAudioPath = "a.wav", wildWarnMax = 1, attackSoilderMax = 2, attackHoursMax = 3, exceptUserNames = "甲", autoMianZ1 = true, mianChuStr = "乙" }.ToJsonString(),
                ConfigWarning.OkFormat, s => { ConfigWarning c; ConfigWarning.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.任务设置, T(() => new ConfigTasking { DaliyTaskEnabled = true, DaliyTaskStr = "1", SsTaskExceptCityStr = "2", SsTaskResouceE = 3, SsTaskHeroZi = 4, KingTaskEnabled = true, ChibiTaskEnabled3 = true }.ToJsonString(),
                ConfigTasking.OkFormat, s => { ConfigTasking c; ConfigTasking.TryParse(s, out c); return c.ToJsonString(); }) },
            { AutoType.烽火征途, T(() => new ConfigFenghuo { cid = 1, name = "甲", hid = 2, hname = "乙", startIndex = 3, endindex = 4, count = 5, troopString = "1,2,3", curDay = 6, curTime = 7, curIndex = 8 }.ToJsonString(),
                ConfigFenghuo.OkFormat, s => { ConfigFenghuo c; ConfigFenghuo.TryParse(s, out c); return c.ToJsonString(); }) },
        };

        private static Tuple<Func<string>, Func<string, FormatState>, Func<string, string>> T(Func<string> make, Func<object, FormatState> ok, Func<string, string> again)
        {
            return Tuple.Create(make, (Func<string, FormatState>)(s => ok(s)), again);
        }

        public static IEnumerable<object[]> TaskTypes()
        {
            foreach (AutoType at in saved.Keys)
                yield return new object[] { (int)at };
        }

        [Theory]
        [MemberData(nameof(TaskTypes))]
        public void A_task_config_save_string_reads_back_to_the_same_settings(int autoType)
        {
            var t = saved[(AutoType)autoType];
            string json = t.Item1();
            Assert.Equal(FormatState.正常, t.Item2(json));
            Assert.Equal(json, t.Item3(json));
            Assert.Equal(FormatState.未知, t.Item2(" "));
            Assert.Equal(FormatState.异常, t.Item2(json.Substring(0, json.Length / 2)));
        }

        [Fact]
        public void A_recruit_entry_saved_without_the_later_slots_still_reads()
        {
            string old = "[true,false,false,1,2,3,4,5,true,false,false,false,false,[\"[8,\\\"甲\\\",9,\\\"乙\\\",10,11,true]\"],false,\"\",6]";
            ConfigHeroSoilder c;
            Assert.True(ConfigHeroSoilder.TryParse(old, out c));
            Assert.Equal(9, c.items[0].sid);
            Assert.Equal("0", c.autoChangeHeroLastWLevel);
            Assert.Equal("0", c.items[0].needMinCount);
        }

        [Fact]
        public void List_rows_of_wild_troops_and_build_orders_show_their_values()
        {
            var w = new ConfigWildGet.WGTroop { cname = "甲", hname = "乙", troopStr = "", PresePosStr = "5" };
            Assert.EndsWith("地:5", w.ToString());
            var b = new ConfigBuild.ItemBuild { cid = 1, cname = "甲", bid = 1, taglevel = 7, x = 3, y = 4 };
            Assert.Contains("[等级7][3,4]", b.ToString());
        }

        /// <summary>
        /// The settings dialog CreateConfigFrm opens for a task type.
        /// </summary>
        private static aConfigDialog Dialog(AutoType at)
        {
            switch (at)
            {
                case AutoType.自动养兵: return new ConfigFrmTroopSpring();
                case AutoType.自动出征: return new ConfigFrmTroopStart();
                case AutoType.自动内政: return new ConfigFrmInterior();
                case AutoType.自动科技: return new ConfigFrmTechnology();
                case AutoType.自动建设: return new ConfigFrmBuild();
                case AutoType.招募兵将: return new ConfigFrmHeroSoilder();
                case AutoType.据点战场: return new ConfigFrmWarPoint();
                case AutoType.剧情战场: return new ConfigFrmWarBook();
                case AutoType.自动历练: return new ConfigFrmAutoUp();
                case AutoType.占领采集: return new ConfigFrmWildGet();
                case AutoType.战斗指挥: return new ConfigFrmWarOpration();
                case AutoType.自动赤壁: return new ConfigFrmChibi();
                case AutoType.自动强化: return new ConfigFrmQiangHua();
                case AutoType.报警设置: return new ConfigFrmWarning();
                case AutoType.任务设置: return new ConfigFrmTasking();
                case AutoType.烽火征途: return new ConfigFrmFengHuo();
                default: return new ConfigFrmFastFitght();
            }
        }

        [Fact]
        public void Every_settings_dialog_hands_back_the_task_and_the_settings_it_was_opened_with()
        {
            using (GameControl gc = new GameControl())
            {
                foreach (AutoType at in Enum.GetValues(typeof(AutoType)))
                {
                    if (at == AutoType.Unknow)
                        continue;
                    string json = saved.ContainsKey(at) ? saved[at].Item1() : "";
                    aConfigDialog d = Dialog(at);
                    AutoType gotAt = AutoType.Unknow;
                    string got = null;
                    int delay = 0;
                    d.OnConfigSaved += (a, s, m, dl) => { gotAt = a; got = s; delay = dl; };
                    d.DelayNumerValue = 20;
                    d.ConfigShow(gc, json);
                    d.btnOK_Click(null, EventArgs.Empty);
                    Assert.Equal(at, gotAt);
                    Assert.Equal(json, got);
                    Assert.Equal(20, delay);
                    Assert.True(d.IsDisposed);
                }
            }
        }

        [Fact]
        public void Each_settings_dialog_on_config_fields_scrolls_down_to_its_last_row()
        {
            using (GameControl gc = new GameControl())
            {
                foreach (AutoType at in Enum.GetValues(typeof(AutoType)))
                {
                    aConfigDialog d = Dialog(at);
                    ConfigFields f = d.Controls.OfType<ConfigFields>().FirstOrDefault();
                    if (f != null)
                    {
                        d.ConfigShow(gc, "");
                        Assert.True(f.Controls.Cast<Control>().Max(c => c.Bottom) <= f.DisplayRectangle.Bottom, d.Text);
                    }
                    d.Dispose();
                }
            }
        }

        [Fact]
        public void A_changed_setting_reaches_the_saved_text()
        {
            using (GameControl gc = new GameControl())
            {
                aConfigDialog d = new ConfigFrmWarning();
                string got = null;
                d.OnConfigSaved += (a, s, m, dl) => got = s;
                d.ConfigShow(gc, saved[AutoType.报警设置].Item1());
                ((NumericUpDown)d.Controls.Find("attackHoursMax", true)[0]).Value = 9;
                d.btnOK_Click(null, EventArgs.Empty);
                ConfigWarning c;
                Assert.True(ConfigWarning.TryParse(got, out c));
                Assert.Equal(9, c.attackHoursMax);
                Assert.Equal("甲", c.exceptUserNames);
            }
        }
    }
}
