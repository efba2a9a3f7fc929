/*
 * Reports the user's authorisation level and loads one city's state from the game server.
 * AuthUserUpView picks a label from the login model and PublicClass.FY_type, sets isvip, and shows
 * the label with PublicClass.FY_valuetime. AuthUserDownView clears isvip. getCityInfo sends an
 * h_city_detail request to CityService and reads the city's identity from the first slot of the
 * reply. It then passes the remaining slots along with the new rxCity to onGetCityBaseInfo,
 * onGetCityBuilding and onGetCityTechnology. onGetCityBaseInfo splits its array in a fixed order,
 * and onLoadResource copies resource, population and morale figures while working out net gold
 * income and free population.
 */
using System;
using System.Windows.Forms;
using DraneTro.Properties;
using System.Collections;
using System.Web.Script.Serialization;
using FluorineFx;
using DraneTro.rObjects;
using DraneTro.Frm;
using System.Runtime.CompilerServices;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AuthUserUpView()
        {
            // Reset before any branch, so an unmatched FY_type or a failed activation check leaves
            // isvip false with an empty label.
            isvip = false;
            button19.Enabled = true;
            string text = "";
            // Login model 0 takes a separate path: checkAuth produces the label, and Invoke runs
            // amd on the control's UI thread. The IsDisposed check stops it from invoking on a
            // disposed control.
            if (PublicClass.loginmodel == 0)
            {
                checkAuth(out text);
                if (this.IsDisposed)
                {
                    return;
                }
                this.Invoke(new Action<string>(amd), new object[] { text });
                return;
            }
            text = "";
            button19.Enabled = false;
            // Each recognised tier sets isvip and a fixed label. Values 4 and anything above 5
            // match no branch and keep the empty label with isvip false.
            int num = PublicClass.FY_type;
            if (num == 0)
            {
                // For tier 0, activation holds only when the mail passport derived from
                // PublicClass.passport equals the passport field, compared without regard to case.
                string a = aDialog_login.getMailPassport(PublicClass.passport);
                if (string.Equals(passport, a, StringComparison.OrdinalIgnoreCase))
                {
                    isvip = true;
                    text = "非工会会员";
                }
                else
                {
                    threadShowErr("检查激活失败");
                    isvip = false;
                    text = "";
                }
            }
            else if (num == 1)
            {
                isvip = true;
                text = "普通会员";
            }
            else if (num == 2)
            {
                isvip = true;
                text = "高级会员";
            }
            else if (num == 3)
            {
                isvip = true;
                text = "至尊会员";
            }
            else if (num == 5)
            {
                isvip = true;
                text = "特约会员";
            }
            if (text.IndexOf("+") > 0)
            {
                try
                {
                    DateTime dateTime = DateTime.Parse(PublicClass.FY_valuetime);
                    DateTime now = DateTime.Now;
                    if (dateTime < now)
                    {
                        text = text.Replace("+", "");
                        isvip = false;
                    }
                }
                catch
                {
                }
            }
            // The labels and the system message are written even when text is empty, so a failed
            // check still shows the expiry value.
            this.label8.Text = text;
            this.threadShowSys("授权状态: " + text + " 到期时间: " + PublicClass.FY_valuetime);
            this.lbvaluetime.Text = text + " 至尊到期时间: " + PublicClass.FY_valuetime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AuthUserDownView()
        {
            // The flag is cleared first, and then ame is invoked on the UI thread with an empty
            // string.
            this.isvip = false;
            this.Invoke(new Action<string>(ame), new object[] { "" });
        }

        /// <summary>
        /// 授权检查的结果（会员等级）显示在等级标签上
        /// </summary>
        private void amd(string text)
        {
            this.label8.Text = text;
        }

        /// <summary>
        /// 撤销授权：等级与到期时间一起清除
        /// </summary>
        private void ame(string text)
        {
            this.label8.Text = text;
            this.lbvaluetime.Text = text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public rxCity getCityInfo(int vcid)
        {
            // Convenience overload that always uses the non-front request path and discards the
            // error message.
            string text = "";
            return this.getCityInfo(vcid, false, out text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public rxCity getCityInfo(int vcid, bool isFront, out string err)
        {
            rxCity result = null;
            object obj = null;
            bool flag;
            // isFront only chooses which sender carries the request. Both send h_city_detail to
            // CityService with vcid as the only argument, one as a params array and the other as
            // an ArrayList.
            if (isFront)
            {
                flag = sendGlobalCommand1("h_city_detail", "CityService", out obj, out err, new object[]
                {
                    vcid
                });
            }
            else
            {
                string h_city_detail = "h_city_detail";
                string serviceName = "CityService";
                ArrayList arrayList = new ArrayList();
                arrayList.Add(vcid);
                flag = this.sendGlobalCommand2(h_city_detail, serviceName, out obj, out err, arrayList);
            }
            // If the send fails, result stays null and err holds whatever the sender reported.
            if (flag)
            {
                rxCity res = null;
                // The reply is read by position: slot 0 is the city header, 1 the base info, 2 the
                // buildings and 3 the technology.
                object[] array = obj as object[];
                ASObject asobject = array[0] as ASObject;
                // A missing header returns null before any rxCity is built.
                if (asobject == null)
                {
                    return null;
                }
                res = new rxCity();
                res.cid = AP.INT(asobject["vID"]);
                res.name = AP.STR(asobject["vName"]);
                res.type = AP.INT(asobject["vType"]);
                res.position = "X" + AP.GetCityPos(res.cid) + "Y";
                // Conscript is read only for the rxsg game type, so other types leave the field at
                // its default.
                if (this.gt == gameType.rxsg)
                {
                    res.conscript = AP.STR(asobject["vConscript"]);
                }
                // The same res is handed to each of these calls, so the later reply slots are
                // processed against the city before it is returned.
                onGetCityBaseInfo(array[1], res);
                onGetCityBuilding(array[2], res);
                onGetCityTechnology(array[3], res);
                result = res;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onGetCityBaseInfo(object arg1, rxCity city)
        {
            object[] array = arg1 as object[];
            // A non-array argument is ignored and leaves the city's base fields untouched.
            // Otherwise slots 0 to 5 are passed on in a fixed order.
            bool flag = array == null;
            if (!flag)
            {
                onLoadUser(array[0]);
                onLoadResource(array[1], city);
                onLoadHeroList(array[2], city);
                onLoadSoldierList(array[3], city);
                onLoadDefenceList(array[4], city);
                onLoadAlarm(array[5]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onLoadUser(object arg1)
        {
            bool flag = !(arg1 is ASObject);
            if (!flag)
            {
                ASObject asobject = arg1 as ASObject;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onLoadResource(object arg1, rxCity City)
        {
            ASObject asobject = arg1 as ASObject;
            bool flag = !(arg1 is ASObject);
            if (!flag)
            {
                // Resource values arrive as doubles. The int fields truncate toward zero, and the
                // matching _real fields keep the exact value.
                City.gold = (int)AP.DOUBLE(asobject["gold"]);
                City.gold_max = (int)AP.DOUBLE(asobject["gold_max"]);
                City.gold_rate = (int)AP.DOUBLE(asobject["gold_rate"]);
                City.hero_fee = AP.INT(asobject["hero_fee"]);
                City.tax = AP.INT(asobject["tax"]);
                City.people_all = AP.INT(asobject["people_all"]);
                // Net gold per cycle is population × tax% × gold_rate% × speed rate, minus hero
                // upkeep. With 1000 people, tax 50, gold_rate 100, a speed rate of 1 and hero_fee
                // 100, that is 1000×0.5×1.0−100 = 400, truncated to int. The result can be
                // negative.
                City.gold_add = (int)((double)City.people_all * (double)City.tax * 0.01 * (double)City.gold_rate * 0.01 * AD.GAME_SPEED_RATE - (double)City.hero_fee);
                City.food = (int)AP.DOUBLE(asobject["food"]);
                City.food_real = AP.DOUBLE(asobject["food"]);
                City.food_add = (int)AP.DOUBLE(asobject["food_add"]);
                City.food_add_real = AP.DOUBLE(asobject["food_add"]);
                City.food_army_use = (int)AP.DOUBLE(asobject["food_army_use"]);
                City.food_army_use_real = AP.DOUBLE(asobject["food_army_use"]);
                City.food_max = (int)AP.DOUBLE(asobject["food_max"]);
                City.wood = (int)AP.DOUBLE(asobject["wood"]);
                City.wood_real = AP.DOUBLE(asobject["wood"]);
                City.wood_add = (int)AP.DOUBLE(asobject["wood_add"]);
                City.wood_add_real = AP.DOUBLE(asobject["wood_add"]);
                City.wood_max = (int)AP.DOUBLE(asobject["wood_max"]);
                City.iron = (int)AP.DOUBLE(asobject["iron"]);
                City.iron_real = AP.DOUBLE(asobject["iron"]);
                City.iron_add = (int)AP.DOUBLE(asobject["iron_add"]);
                City.iron_add_real = AP.DOUBLE(asobject["iron_add"]);
                City.iron_max = (int)AP.DOUBLE(asobject["iron_max"]);
                City.rock = (int)AP.DOUBLE(asobject["rock"]);
                City.rock_real = AP.DOUBLE(asobject["rock"]);
                City.rock_add = (int)AP.DOUBLE(asobject["rock_add"]);
                City.rock_add_real = AP.DOUBLE(asobject["rock_add"]);
                City.rock_max = (int)AP.DOUBLE(asobject["rock_max"]);
                City.people_max = AP.INT(asobject["people_max"]);
                City.people_working = AP.INT(asobject["people_working"]);
                City.people_building = AP.INT(asobject["people_building"]);
                City.people_stable = AP.INT(asobject["people_stable"]);
                // Free people are the total minus workers and builders, and people_stable is not
                // subtracted. For example, 1000 total, 600 working and 100 building gives 300
                // free.
                City.people_free = City.people_all - City.people_working - City.people_building;
                City.morale = AP.INT(asobject["morale"]);
                City.morale_stable = AP.INT(asobject["morale_stable"]);
                City.complaint = AP.INT(asobject["complaint"]);
            }
        }
    }
}
