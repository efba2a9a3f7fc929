/*
 * Keeps one city's state as public fields and lists, and answers lookups over them. Building
 * lookups lock the building list while they scan it, while the technology lookup and the slot
 * search read their lists without a lock. Building ids split at 4: ids 4 and below and ids above 4
 * use separate grids, and every position test keeps that split. getGoldAdd derives income from
 * tax, population and one technology level.
 */
using System.Collections.Generic;
using System.Threading;

namespace DraneTro.rObjects
{
	class rxCity
	{
		/// <summary>
		/// Holds the cell to test so its methods can serve as List.Exists predicates.
		/// </summary>
		private sealed class PositionMatcher
		{
			public int x;

			public int y;

			public bool MatchOuter(rxBuild n)
			{
				return n.bid > 4 && n.X == x && n.Y == y;
			}

			public bool MatchInner(rxBuild n)
			{
				return n.bid < 5 && n.X == x && n.Y == y;
			}
		}

		/// <summary>
		/// Exposed for callers to lock on; the building lookups here lock the list object instead.
		/// </summary>
		private object synroot = new object();

		public int cid;

		public string name;

		public int type;

		public int spacialSid;

		public string conscript;

		public int state;

		public string position;

		public string current_inner;

		public int gold;

		public int gold_max;

		public int gold_rate;

		public int gold_add;

		public int food;

		public double food_real;

		public int food_add;

		public double food_add_real;

		public int food_army_use;

		public double food_army_use_real;

		public int food_max;

		public int wood;

		public double wood_real;

		public int wood_add;

		public double wood_add_real;

		public int wood_max;

		public int iron;

		public double iron_real;

		public int iron_add;

		public double iron_add_real;

		public int iron_max;

		public int rock;

		public double rock_real;

		public int rock_add;

		public double rock_add_real;

		public int rock_max;

		public int people_all;

		public int people_max;

		public int people_working;

		public int people_building;

		public int people_stable;

		public int people_free;

		public int tax;

		public int morale;

		public int morale_stable;

		public int complaint;

		public int hero_fee;

		public int provinceId;

		public int junId;

		public int govermentLevel;

		/// <summary>
		/// The key the interior settings file a city under: the city itself.
		/// </summary>
		public int areaid
		{
			get
			{
				return cid;
			}
		}

		private List<rxBuild> builds = new List<rxBuild>();

		private List<rxHero> heros = new List<rxHero>();

		private List<rxSoldier> soldiers = new List<rxSoldier>();

		private List<rxDefence> defences = new List<rxDefence>();

		private List<rxTechnology> technologys = new List<rxTechnology>();

		public object Synroot
		{
			get
			{
				return synroot;
			}
		}

		public List<rxBuild> Builds
		{
			get
			{
				return builds;
			}
			set
			{
				builds = value;
			}
		}

		public List<rxHero> Heros
		{
			get
			{
				return heros;
			}
			set
			{
				heros = value;
			}
		}

		public List<rxSoldier> Soldiers
		{
			get
			{
				return soldiers;
			}
			set
			{
				soldiers = value;
			}
		}

		public List<rxDefence> Defences
		{
			get
			{
				return defences;
			}
			set
			{
				defences = value;
			}
		}

		public List<rxTechnology> Technologys
		{
			get
			{
				return technologys;
			}
			set
			{
				technologys = value;
			}
		}

		public rxBuild GetBuild(bool isin, int x, int y)
		{
			List<rxBuild> list = builds;
			Monitor.Enter(list);
			try
			{
				foreach (rxBuild build in builds)
				{
					// With isin true only ids above 4 are considered, with false only ids 4 and
					// below; the first match at (x, y) wins, and null comes back when none does.
					bool kindMatches = isin ? build.bid > 4 : build.bid < 5;
					if (kindMatches && build.X == x && build.Y == y)
					{
						return build;
					}
				}
				return null;
			}
			finally
			{
				Monitor.Exit(list);
			}
		}

		public rxBuild GetBuild(aBuild bid)
		{
			List<rxBuild> list = builds;
			Monitor.Enter(list);
			try
			{
				foreach (rxBuild build in builds)
				{
					if (build.bid == (int)bid)
					{
						return build;
					}
				}
				return null;
			}
			finally
			{
				Monitor.Exit(list);
			}
		}

		/// <summary>
		/// Returns a new list, so callers can use it after the lock is released; it is empty when
		/// nothing matches.
		/// </summary>
		public List<rxBuild> GetBuilds(aBuild bid)
		{
			List<rxBuild> list = new List<rxBuild>();
			List<rxBuild> locked = builds;
			Monitor.Enter(locked);
			try
			{
				foreach (rxBuild build in builds)
				{
					if (build.bid == (int)bid)
					{
						list.Add(build);
					}
				}
			}
			finally
			{
				Monitor.Exit(locked);
			}
			return list;
		}

		public int getTechnicLevel(aTechnology tec)
		{
			int tid = (int)tec;
			foreach (rxTechnology technology in technologys)
			{
				if (technology.tid == tid)
				{
					return technology.level;
				}
			}
			return 0;
		}

		public int getGoldAdd()
		{
			int level = getTechnicLevel(aTechnology.商贾之利);
			// Example: tax 20, 5000 people, speed rate 1 and gold_rate 100 give
			// 20*5000*0.01*1*100*0.01 = 1000; technology level 4 then multiplies by 1.2 to make
			// 1200.
			double gold = tax * people_all * 0.01 * AD.GAME_SPEED_RATE * gold_rate * 0.01;
			gold *= level * 0.05 + 1.0;
			// gold_add is filled only while it is 0, and then net of hero_fee, whereas the
			// returned value is the gross figure truncated to int.
			if (gold_add == 0)
			{
				gold_add = (int)gold - hero_fee;
			}
			return (int)gold;
		}

		public bool GetNullPos(int bid, ref int x, ref int y)
		{
			// Small ids scan columns x to 8 and rows y to 6, the row restarting at y in every
			// column, and take the first cell the government level allows that no small-id
			// building holds.
			if (bid <= 4)
			{
				for (int px = x; px < 9; px++)
				{
					for (int py = y; py < 7; py++)
					{
						if (AD.canbuildRes(govermentLevel, px, py) && !Exists(bid, px, py))
						{
							x = px;
							y = py;
							return true;
						}
					}
				}
				return false;
			}
			// Ids 6 and 20 each have one fixed cell; x and y are overwritten even when that cell
			// is taken and false comes back.
			if (bid == 6)
			{
				x = 2;
				y = 0;
				return !Exists(bid, x, y);
			}
			if (bid == 20)
			{
				x = 9;
				y = 9;
				return !Exists(bid, x, y);
			}
			// Every other id scans from (x, y) up to (5, 5) inclusive, over the cells
			// canbuildInCity1 allows.
			for (int px = x; px <= 5; px++)
			{
				for (int py = y; py <= 5; py++)
				{
					if (AD.canbuildInCity1(px, py) && !Exists(bid, px, py))
					{
						x = px;
						y = py;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Checks occupancy without taking the list lock, comparing only against buildings on the
		/// same side of the id split.
		/// </summary>
		private bool Exists(int bid, int x, int y)
		{
			PositionMatcher matcher = new PositionMatcher();
			matcher.x = x;
			matcher.y = y;
			if (bid <= 4)
			{
				return builds.Exists(matcher.MatchInner);
			}
			return builds.Exists(matcher.MatchOuter);
		}
	}
}
