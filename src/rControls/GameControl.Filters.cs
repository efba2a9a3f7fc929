/*
 * Nested predicate-holder classes that filter game data: building positions and upgrade lists,
 * hero eligibility, troop-queue durations, and daily battle events. Each class keeps the values it
 * compares against in public fields. The caller must fill those fields before passing a method as
 * a predicate to List.Exists or a LINQ filter. Several holders also keep references to other
 * holders (BuildPlaceScope, hj, hi, hn, hv and so on), so one filter step can reach values set by
 * an earlier one.
 */
using DraneTro.rConfigs;
using DraneTro.rObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DraneTro.rControls
{
	internal partial class GameControl : UserControl
	{
		/// <summary>
		/// Outer scopes of the construction filters (hi, hj) and of the armour-level filler
		/// (ArmorFillScope): the filters keep references to them but read nothing from them.
		/// </summary>
		private sealed class hi
		{
		}

		private sealed class hj
		{
		}

		private sealed class ArmorFillScope
		{
		}

		private sealed partial class BuildPlaceScope
		{
			internal sealed class BuildPlaceMatch
			{
				/// <summary>
				/// True only when m sits on n's x,y and both bids fall on the same side of 4. For
				/// example, m.bid 3 against n.bid 1 at the same spot gives true, but against n.bid
				/// 5 it gives false.
				/// </summary>
				public bool IsSamePlace(rxBuild m)
				{
					if (m.X != this.n.x || m.Y != this.n.y)
					{
						return false;
					}
					if (m.bid <= 4)
					{
						return this.n.bid <= 4;
					}
					return this.n.bid > 4;
				}

				public GameControl.BuildPlaceScope bhh;

				public GameControl.hj bhi;

				public GameControl.hi bhj;

				public ConfigBuild.ItemBuild n;
			}
		}

		private sealed class hn
		{
			/// <summary>
			/// True when any entry of qthisbds has n's bid; an empty list gives false. A new match
			/// object is built per call, so each candidate's n stays separate from other calls.
			/// </summary>
			public bool bho(rxBuild n)
			{
				GameControl.hn.BuildBidMatch match = new GameControl.hn.BuildBidMatch();
				match.parent = this;
				match.hlScope = this.bhl;
				match.hjScope = this.bhm;
				match.hiScope = this.bhn;
				match.n = n;
				return this.qthisbds.Exists(new Predicate<ConfigBuild.ItemBuild1>(match.IsSameBid));
			}

			public GameControl.BuildPlaceScope bhl;

			public GameControl.hj bhm;

			public GameControl.hi bhn;

			public List<ConfigBuild.ItemBuild1> qthisbds;

			internal sealed class BuildBidMatch
			{
				public bool IsSameBid(ConfigBuild.ItemBuild1 m)
				{
					return m.bid == this.n.bid;
				}

				public GameControl.hn parent;

				public GameControl.BuildPlaceScope hlScope;

				public GameControl.hj hjScope;

				public GameControl.hi hiScope;

				public rxBuild n;
			}
		}

		private sealed class hq
		{
			/// <summary>
			/// Matches config entries whose bid equals the key of the rxBuild group held in gq1, so
			/// gq1 must be set before use.
			/// </summary>
			public bool bhz(ConfigBuild.ItemBuild1 m)
			{
				return m.bid == this.gq1.Key;
			}

			public GameControl.hn bhv;

			public GameControl.BuildPlaceScope bhw;

			public GameControl.hj bhx;

			public GameControl.hi bhy;

			public IGrouping<int, rxBuild> gq1;
		}

		private sealed class hr
		{
			/// <summary>
			/// Always returns true, so as a filter it keeps every build; the point is the side
			/// effect of writing btBut's priority, as text, into each build's state_endtime.
			/// </summary>
			public bool big(rxBuild n)
			{
				n.state_endtime = this.btBut.priority.ToString();
				return true;
			}

			/// <summary>
			/// Keeps builds of the current group's bid that are not already in cUplist; a build
			/// counts as present only when bid, X and Y all match.
			/// </summary>
			public bool bih(rxBuild n)
			{
				GameControl.hr.BuildPositionMatch match = new GameControl.hr.BuildPositionMatch();
				match.parent = this;
				match.hqScope = this.bia;
				match.hnScope = this.bib;
				match.hlScope = this.bic;
				match.hjScope = this.bie;
				match.hiScope = this.bif;
				match.n = n;
				if (match.n.bid != this.bia.gq1.Key)
				{
					return false;
				}
				return !this.cUplist.Exists(new Predicate<rxBuild>(match.IsSamePosition));
			}

			public GameControl.hq bia;

			public GameControl.hn bib;

			public GameControl.BuildPlaceScope bic;

			public GameControl.hj bie;

			public GameControl.hi bif;

			public List<rxBuild> cUplist;

			public ConfigBuild.ItemBuild1 btBut;

			internal sealed class BuildPositionMatch
			{
				public bool IsSamePosition(rxBuild m)
				{
					return m.bid == this.n.bid && m.X == this.n.X && m.Y == this.n.Y;
				}

				public GameControl.hr parent;

				public GameControl.hq hqScope;

				public GameControl.hn hnScope;

				public GameControl.BuildPlaceScope hlScope;

				public GameControl.hj hjScope;

				public GameControl.hi hiScope;

				public rxBuild n;
			}
		}

		private sealed class BuildKindFilter
		{
			/// <summary>
			/// Selects builds of the configured bid; HasReachedLevel then checks the target level.
			/// </summary>
			public bool IsOfKind(rxBuild n)
			{
				return n.bid == this.qb1.bid;
			}

			public bool HasReachedLevel(rxBuild n)
			{
				// Inclusive: with taglevel 10, a build at level 10 already passes.
				return n.level >= this.qb1.taglevel;
			}

			public GameControl.hn bip;

			public GameControl.BuildPlaceScope biq;

			public GameControl.hj bir;

			public GameControl.hi bit;

			public ConfigBuild.ItemBuild1 qb1;
		}

		private sealed class hv
		{
			public string err;

			public GameControl biw;
		}

		private sealed class hw
		{
			/// <summary>
			/// Active heroes always pass. Others above MaxLevel are rejected, and the rest need at
			/// least one base stat strictly above its threshold. With MaxLevel 40, a level 41 hero
			/// fails; a level 30 hero with wisdom 80 against iZili 70 passes.
			/// </summary>
			public bool biy(rxHero1 n)
			{
				if (n.isActHero)
				{
					return true;
				}
				if (n.level > this.cts.MaxLevel)
				{
					return false;
				}
				return n.wisdom_base > this.cts.iZili
					|| n.command_base > this.cts.iTong
					|| n.bravery_base > this.cts.iYong
					|| n.affairs_base > this.cts.iZheng;
			}

			public GameControl.hv bix;

			public ConfigHeroSoilder cts;
		}

		private sealed class hx
		{
			public bool bjb(ConfigHeroSoilder.ItemSoilder n)
			{
				// An entry with cid 0 applies to every city; otherwise it must match the current
				// city.
				return n.cid == this.curCity.cid || n.cid == 0;
			}

			public GameControl.hw biz;

			public GameControl.hv bja;

			public rxCity curCity;
		}

		private sealed class hy
		{
			public bool bjf(ItemHero m)
			{
				GameControl.hy.HeroStatsMatch match = new GameControl.hy.HeroStatsMatch();
				match.parent = this;
				match.hxScope = this.bjc;
				match.hwScope = this.bjd;
				match.hvScope = this.bje;
				match.m = m;
				return this.q.Exists(new Predicate<rxHero1>(match.IsSameHero));
			}

			public GameControl.hx bjc;

			public GameControl.hw bjd;

			public GameControl.hv bje;

			public List<rxHero1> q;

			internal sealed class HeroStatsMatch
			{
				/// <summary>
				/// All of level, name and the four base stats must match before herotype is
				/// checked, so an ItemHero with herotype 0 never matches.
				/// </summary>
				public bool IsSameHero(rxHero1 n)
				{
					if (this.m.level != n.level)
					{
						return false;
					}
					if (!(this.m.hname == n.hname))
					{
						return false;
					}
					if (n.command_base != this.m.cCommand)
					{
						return false;
					}
					if (n.wisdom_base != this.m.cWisdom)
					{
						return false;
					}
					if (n.bravery_base != this.m.cBravery)
					{
						return false;
					}
					if (n.affairs_base != this.m.cAffairs)
					{
						return false;
					}
					return this.m.herotype > 0;
				}

				public GameControl.hy parent;

				public GameControl.hx hxScope;

				public GameControl.hw hwScope;

				public GameControl.hv hvScope;

				public ItemHero m;
			}
		}

		private sealed class ia
		{
			/// <summary>
			/// t1 becomes 1 when the build is level 10 or higher and creadTSCthen10 is set. t2
			/// stays -1 when startSolderInQueue fails; otherwise it is the sum of time_left over
			/// the draft queue, e.g. 1200 and 2400 give 3600. The fields are overwritten on every
			/// call, so they hold only the last build's data, and errors go to bjn.err.
			/// </summary>
			public lx<int, long, rxBuild> bjo(rxBuild by)
			{
				this.t1 = 0;
				this.t2 = -1L;
				if (by.level >= 10 && this.bjm.cts.creadTSCthen10)
				{
					this.t1 = 1;
				}
				if (this.bjn.biw.startSolderInQueue(this.bjl.curCity.cid, by, out this.draftList, out this.soliderslist, out this.bjn.err))
				{
					this.t2 = 0L;
					foreach (ArmyDraftState armyDraftState in this.draftList)
					{
						this.t2 += armyDraftState.time_left;
					}
				}
				return new lx<int, long, rxBuild>(this.t1, this.t2, by);
			}

			public int t1;

			public long t2;

			public List<ArmyDraftState> draftList;

			public List<ArmySoldierState> soliderslist;

			public GameControl.hx bjl;

			public GameControl.hw bjm;

			public GameControl.hv bjn;
		}

		private sealed class ic
		{
			public bool bjt(lx<int, long, rxBuild> m)
			{
				// Integer hours: with TotelHours 2, 7199 seconds gives 1 and passes, while 7200
				// gives 2 and fails. The -1 failure marker is excluded.
				return m.bytotltime / 3600L < this.n.TotelHours && m.bytotltime >= 0L;
			}

			public GameControl.ia bjp;

			public ConfigHeroSoilder.ItemSoilder n;

			public GameControl.hx bjq;

			public GameControl.hw bjr;

			public GameControl.hv bjs;
		}

		private sealed class ie
		{
			/// <summary>
			/// Mutates the item: when DayReg differs from curDayReg, EventCan is refilled from
			/// EventPD and the day stamped, even if EventTtl is already 0 or less.
			/// </summary>
			public bool bju(ConfigWarBook.itemBattle n)
			{
				bool sameDay = n.DayReg == this.curDayReg;
				if (!sameDay)
				{
					n.EventCan = n.EventPD;
					n.DayReg = this.curDayReg;
				}
				if (n.EventTtl <= 0)
				{
					return false;
				}
				return n.EventCan > 0;
			}

			/// <summary>
			/// No daily refill happens here, so EventCan is whatever an earlier bju pass left.
			/// </summary>
			public bool bjv(ConfigWarBook.itemBattle n)
			{
				if (n.EventTtl <= 0)
				{
					return false;
				}
				if (n.EventCan <= 0)
				{
					return false;
				}
				if (n.bid != this.tmBut.bid)
				{
					return false;
				}
				return n.blevel == this.tmBut.blevel;
			}

			public bool bjw(ConfigWarBook.itemBattle n)
			{
				return n.bid == this.bis.bid && n.blevel == this.bis.level;
			}

			/// <summary>
			/// True when no city in citys has the action's cityName; an empty list gives true.
			/// </summary>
			public bool bjx(WarBookAction n)
			{
				GameControl.ie.CityNameMatch match = new GameControl.ie.CityNameMatch();
				match.parent = this;
				match.n = n;
				return !this.citys.Exists(new Predicate<BattleCity>(match.IsNamedCity));
			}

			public ConfigWarBook.itemBattle tmBut;

			public List<BattleCity> citys;

			public BattleInfoState bis;

			public long curDayReg;

			internal sealed class CityNameMatch
			{
				public bool IsNamedCity(BattleCity m)
				{
					return m.name == this.n.cityName;
				}

				public GameControl.ie parent;

				public WarBookAction n;
			}
		}

		private sealed class ii
		{
			public bool bkb(ItemHero n)
			{
				// Only a hero with the event's hid and state 0 matches.
				return n.hid == this.he.hid && n.state == 0;
			}

			public GameControl.ie bka;

			public ConfigWarBook.itemBattle he;
		}

		private sealed class ij
		{
			/// <summary>
			/// bkd, bke, bkf and bkg all compare hid with q1.hid and differ only in the element
			/// type.
			/// </summary>
			public bool bkd(BattleHeroState n)
			{
				return n.hid == this.q1.hid;
			}

			public bool bke(ItemHero n)
			{
				return n.hid == this.q1.hid;
			}

			public bool bkf(BattleHeroState n)
			{
				return n.hid == this.q1.hid;
			}

			public bool bkg(BattleHeroState n)
			{
				return n.hid == this.q1.hid;
			}

			public GameControl.ie bkc;

			public ConfigWarBook.itemBattle q1;
		}
	}
}
