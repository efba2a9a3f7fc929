using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.rConfigs;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
	internal partial class GameControl : UserControl
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void interiorWorker(object state)
		{
			MyAutoThread myAutoThread=state as MyAutoThread;
            bool isKingReword = false;
            bool isAutoUnion = false;
            bool isAutoGuoGuan = false;
            bool isDailyReword = false;
            string caption = myAutoThread.ToString();
            threadShow(MessageType.Common, myAutoThread.ToString() + "");
			if(!threadCheckVIP(myAutoThread.AT))
			{
				gameThreadStop(myAutoThread.AT);
				return;
			}
			gameThreadStart(myAutoThread.AT);
			while(!DelayWaitSecend(myAutoThread))
			{
			try
			{
				string threadCommand=getThreadPrivateCommand(myAutoThread);

                if (threadCommand != "")
                {
                    ConfigInterior  cts = null;
                    if (ConfigInterior .TryParse(threadCommand, out cts))
                    {
                        string err = "";

                        if (cts.KingReword && !isKingReword)
                        {
                            #region 赛季
                            for (int i = 0; !daliyRewardKing() && i < 5; i++)
                            {
                            }
                            if (isVipLevel)
                            {
                                for (int i = 0; !daliyRewardBox() && i < 6; i++)
                                {
                                }
                            }
                            if (isVipLevel)
                            {
                                for (int i = 0; !getRankReward() && i < 3; i++)
                                {
                                }
                            }
                            isKingReword = true;
                            #endregion
                        }
                        if (cts.autoUnion && !isAutoUnion)
                        {
                            #region 联盟
                            UnionExchange(cts.aUnionbao, cts.aUnionbuild);
                            isAutoUnion = true;
                            #endregion
                        }

                        #region 每日签到奖励
                        if (isVipLevel && cts.DailyReword && !isDailyReword)
                        {
                            if (AP.Timediff(loginTime, DateTime.Now) > 62)
                            {
                                if (daliySign(out err))
                                {
                                    isDailyReword = true;
                                }
                            }

                        }
                        #endregion


                        #region 每日朝圣
                        if (isVipLevel && cts.autoGuoGuan && !isAutoGuoGuan)
                        {
                            DateTime date = AP.getDateTime(getServerTime()); ;
                            if (date.AddHours(8).Hour >= 6 && date.AddHours(8).Hour <= 12)
                            {
                                if (doPilgrimage(out err))
                                {
                                    isAutoGuoGuan = true;
                                }
                            }

                        }
                        #endregion

                        if ((cts.ExceptCityAutoProtel || cts.Items.Count > 0 || cts.ZxHidString != "" || cts.ZxAllMinJ || cts.PzHidString != "" || cts.PzAllMinJ || cts.cureWounded))
                        {
                            #region 政绩
                            List<int> q1protel = new List<int>();
                            List<int> q2protel = new List<int>();
                            if (cts.ZxHidString != "")
                            {
                                q1protel = cts.ZxHidString.Split(',').Select(aa => AP.INT(aa)).ToList();
                            }
                            if (cts.PzHidString != "")
                            {
                                q2protel = cts.PzHidString.Split(',').Select(aa => AP.INT(aa)).ToList();
                            }
                            #endregion
                            #region 派遣
                            List<int> pz_dest = new List<int>();
                            if (cts.PzCidString != "")
                            {
                                pz_dest = AP.getPosationCids(cts.PzCidString);
                            }

                            List<int> aa_hids = new List<int>();
                            if (cts.ZdHidString1 != "")
                            {
                                aa_hids = cts.ZdHidString1.Split(',').Select(aa => AP.INT(aa)).ToList(); q1protel = q1protel.Union(aa_hids).ToList();
                            }
                            #endregion


                            foreach (rxcityi ucity in getUserCities())
                            {
                                rxCity mCity = getCityInfo(ucity.cid);
                                if (mCity == null)
                                {
                                    continue;
                                }
                                List<ConfigInterior.ItemInterior> BuildAll = cts.Items.Where(aa => aa.Areaid == mCity.areaid).ToList(); ;

                                if (BuildAll.Count > 0)
                                {
                                    ConfigInterior.ItemInterior build = BuildAll[0];
                                    if (mCity.complaint <= 0 || !cts.ExceptCityAutoProtel)
                                    {
                                        switch (build.type)
                                        {
                                            case 0:
                                                if (mCity.morale < cts.AutoProtelMinxMin)
                                                {
                                                    if (!pacifyPeople(mCity.cid, aPacify.祈福))
                                                    {
                                                        pacifyPeople(mCity.cid, aPacify.赈灾);
                                                    }
                                                }
                                                else
                                                    if (mCity.morale < cts.AutoProtelMinxMax && mCity.food_real > cts.FoodMin)
                                                {
                                                    pacifyPeople(mCity.cid, aPacify.赈灾);
                                                }

                                                break;
                                            case 1:

                                                int tmpMax = 0; ;
                                                if (cts.JustAddPeople)
                                                {
                                                    tmpMax = mCity.people_max * (100 - mCity.tax) / 100;
                                                }
                                                else
                                                {
                                                    tmpMax = mCity.people_max * cts.PopleRate / 100;
                                                }
                                                if (mCity.people_all < tmpMax && mCity.food > cts.FoodMin)
                                                {
                                                    aPacify ss = aPacify.增丁;
                                                    if (!pacifyPeople(mCity.cid, ss, out err))
                                                    {
                                                        threadShow(MessageType.Error, String.Format("{0}【{1}】{2}失败,{3}", caption, mCity.name, ss, err));
                                                    }
                                                }
                                                break;
                                            case 2:
                                                if (mCity.morale < cts.AutoProtelMinxMin)
                                                {
                                                    if (!pacifyPeople(mCity.cid, aPacify.祈福))
                                                    {
                                                        pacifyPeople(mCity.cid, aPacify.赈灾);
                                                    }
                                                }
                                                else if (mCity.morale < cts.AutoProtelMinxMax && mCity.food_real > cts.FoodMin)
                                                {
                                                    pacifyPeople(mCity.cid, aPacify.赈灾);
                                                }
                                                else
                                                {
                                                    if (cts.JustAddPeople)
                                                    {
                                                        tmpMax = mCity.people_max * (100 - mCity.tax) / 100;
                                                    }
                                                    else
                                                    {
                                                        tmpMax = mCity.people_max * cts.PopleRate / 100;
                                                    }
                                                    if (mCity.people_stable < tmpMax && mCity.food_real > cts.FoodMin)
                                                    {
                                                        aPacify ss = aPacify.增丁;
                                                        if (!pacifyPeople(mCity.cid, ss, out err))
                                                        {
                                                            threadShow(MessageType.Error, String.Format("{0}【{1}】{2}失败,{3}", caption, mCity.name, ss, err));
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        if (mCity.morale < cts.AutoProtelMinxMin)
                                        {
                                            if (!pacifyPeople(mCity.cid, aPacify.祈福))
                                            {
                                                if (!pacifyPeople(mCity.cid, aPacify.赈灾, out err))
                                                {
                                                    if (err.LastIndexOf("余粮不足") >= 0)
                                                    {

                                                        if (isVipLevel && cts.AutoQifu)
                                                            MartFoodPacify(caption, mCity, out err);

                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (mCity.morale < cts.AutoProtelMinxMax)
                                            {
                                                if (!pacifyPeople(mCity.cid, aPacify.赈灾, out err))
                                                {
                                                    if (!pacifyPeople(mCity.cid, aPacify.赈灾, out err))
                                                    {
                                                        if (err.LastIndexOf("余粮不足") >= 0)
                                                        {

                                                            if (isVipLevel && cts.AutoQifu)
                                                                MartFoodPacify(caption, mCity, out err);

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (cts.ExceptCityAutoProtel && AP.INT(mCity.complaint) > 0)
                                    {
                                        if (AP.INT(mCity.morale) < cts.AutoProtelMinxMin && cts.AutoQifu)
                                        {
                                            if (!pacifyPeople(mCity.cid, aPacify.祈福, out err))
                                            {
                                                if (!pacifyPeople(mCity.cid, aPacify.赈灾, out err))
                                                {
                                                    if (err.LastIndexOf("余粮不足") >= 0)
                                                    {
                                                        if (isVipLevel && cts.AutoQifu)
                                                            MartFoodPacify(caption, mCity, out err);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (AP.INT(mCity.morale) < cts.AutoProtelMinxMax)
                                            {
                                                if (!pacifyPeople(mCity.cid, aPacify.赈灾, out err))
                                                {
                                                    if (err.LastIndexOf("余粮不足") >= 0)
                                                    {
                                                        if (isVipLevel && cts.AutoQifu)
                                                            MartFoodPacify(caption, mCity, out err);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }

                                #region 驻防派遣
                                if (!isVipLevel)
                                {
                                    continue;
                                }
                                if (cts.cureWounded)
                                {
                                    cureWoundedSoldier(mCity, out err);
                                    acceptCaptiveSoldier(mCity, out err);
                                }

                                List<DraneTro.rObjects.ItemHero> cityHeros1 = GetCityHeros1(ucity.cid);
                                List<DraneTro.rObjects.ItemHero> heros1 = cityHeros1.Where(aa => q1protel.Contains(aa.hid)).ToList();
                                foreach (DraneTro.rObjects.ItemHero name in heros1)
                                {
                                    int tmploy = 100;
                                    if (name.npcid <= 0 && name.herotype != 10001)
                                    {
                                        if (aa_hids.Contains(name.hid))
                                        {
                                            tmploy = cts.Zdmaxloy1;
                                        }
                                    }
                                    else
                                    {
                                        tmploy = cts.maxloy;
                                    }
                                    if (name.loyalty >= tmploy)
                                    {
                                        continue;
                                    }
                                    tmploy = 100 + name.loyalty - tmploy;

                                    aLargess type = getLargess(name.level, tmploy);
                                    if (type == aLargess.无 && name.level >= 100)
                                    {
                                        type = aLargess.珍珠;
                                    }
                                    if (largessHero(ucity.cid, name.hid, type))
                                    {
                                        threadShow(MessageType.Info, String.Format("{0} {1} {2} {3}", name.hname, name.level, name.loyalty, type));
                                    }
                                }

                                if (q2protel.Count > 0)
                                {
                                    int addtime = 0;
                                    string actionString = "";
                                    List<DraneTro.rObjects.ItemHero> last_hid_hero1 = cityHeros1.Where(aa => q2protel.Contains(aa.hid)).ToList();
                                    foreach (DraneTro.rObjects.ItemHero name in last_hid_hero1)
                                    {
                                        foreach (int d_cid in pz_dest)
                                        {
                                            #region 派遣武将
                                            if (cts.PzUserZZ)
                                            {
                                                addtime = cts.PzStayLong * 3600;
                                                actionString = "驻防";
                                            }
                                            else
                                            {
                                                addtime = 0;
                                                actionString = "虫子";
                                            }
                                            if (StartTroop(mCity, ucity.cid, d_cid, aGetOut.派遣, name.hid, addtime, "", "", out err))
                                            {
                                                threadShow(MessageType.Info, String.Format("{0} {1} {2} {3}", name.hname, AP.GetCityPos(d_cid), addtime / 3600, actionString));
                                                break;
                                            }
                                            #endregion
                                        }
                                    }
                                }
                                #endregion
                            }
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                if (BasePub.isTest)
                    threadShow(MessageType.Error, Thread.CurrentThread.Name + ex.Message);

            }
			finally
			{
			}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MartFoodPacify(string caption, rxCity vvCity, out string err)
		{
			bool fg = false;

			rxCity hCity = null;
			int nowFood = 0;
			if(FoodGuaLiang(vvCity.cid,false ,out  err,out hCity,out nowFood))
			{
				int longOnSWund = Math.Max((int)(vvCity.people_max*1.1),1000);
				if(FoodHuiLiang(vvCity.cid,longOnSWund,false ,out hCity,out nowFood,out err))
				{
					if(pacifyPeople(vvCity.cid,aPacify.赈灾,out  err))
					{
						fg=true;
					}
				}
				else
				{
					threadShow(MessageType.Error, caption +err);
				}
			}
			else
			{
				threadShow(MessageType.Error, caption+err);
			}
			return fg;
		}
	}
}
