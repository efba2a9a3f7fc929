/*
 * Filters map cities and wild fields into targets. CityFilter.Accepts tests a city against the
 * type list and one of eight owner modes held in settings. Where a level range applies, it fetches
 * the field level from the server and writes it back onto the matching rxsWild entry. CityMatch
 * and gk are predicates over rxsWild lists, and they reach the shared CityFilter state through
 * their filter, bee and ber fields.
 */
namespace DraneTro.rControls
{
	using DraneTro.rObjects;
	using System;
	using System.Collections.Generic;
	using System.Drawing.Printing;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using X4vckRISblwYfhcLu1;

	internal partial class GameControl : UserControl
	{
		/// <summary>
		/// The search's settings shared by its filters: the city types and names to match, the
		/// owner mode, the level range, the wild list whose levels get written back, and the
		/// GameControl that looks up field levels.
		/// </summary>
		private sealed class CityFilterSettings
		{
			public List<int> cityType;

			public int userType;

			public List<string> names;

			public int levelMin;

			public int LevelMax;

			public List<DraneTro.rObjects.rxsWild> wlist;

			public GameControl owner;
		}

		private sealed partial class CityFilter
		{
			public GameControl.CityFilterSettings settings;

			/// <summary>
			/// The last field lookup's error text.
			/// </summary>
			public string tmperr;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool Accepts(DraneTro.rObjects.CityInfo n)
			{
				DraneTro.rObjects.FieldInfo fif;
				DraneTro.rObjects.rxsWild wild;
				// The type check runs before the mode switch, so every mode, including unknown
				// ones, rejects cities of unlisted types.
				if (!settings.cityType.Contains(n.citytype))
				{
					return false;
				}
				// Modes 1 to 3 need the owner name, the alliance name or either one to be listed.
				// Modes 4 to 6 need it to be absent, and a value above 7 rejects the city.
				switch (settings.userType)
				{
				case 0:
					// Mode 0 accepts only cities whose owner and alliance names are both empty.
					if (n.username != "" || n.unionname != "")
					{
						return false;
					}
					// A failed lookup is retried once only when tmperr equals that one error
					// value, and failing both times rejects the city.
					if (!settings.owner.getWorldFieldInfo(AP.cid2wid(n.cid), out fif, out tmperr) && (tmperr != yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628) || !settings.owner.getWorldFieldInfo(AP.cid2wid(n.cid), out fif, out tmperr)))
					{
						return false;
					}
					// Bounds are inclusive: with levelMin 3 and LevelMax 6, levels 3 through 6
					// pass.
					if (fif.level < settings.levelMin || fif.level > settings.LevelMax)
					{
						return false;
					}
					wild = settings.wlist.Find((DraneTro.rObjects.rxsWild mn) => mn.wid == fif.wid);
					if (wild != null)
					{
						wild.level = fif.level;
					}
					break;
				case 1:
					if (!settings.names.Contains(n.username))
					{
						return false;
					}
					break;
				case 2:
					if (!settings.names.Contains(n.unionname))
					{
						return false;
					}
					break;
				case 3:
					if (!settings.names.Exists((string m) => m == n.username || m == n.unionname))
					{
						return false;
					}
					break;
				case 4:
					if (settings.names.Contains(n.username))
					{
						return false;
					}
					break;
				case 5:
					if (settings.names.Contains(n.unionname))
					{
						return false;
					}
					break;
				case 6:
					if (settings.names.Exists((string m) => m == n.username || m == n.unionname))
					{
						return false;
					}
					break;
				case 7:
					// Mode 7 needs flag 5, and an empty names list accepts any owner.
					if (n.flag != 5 || (settings.names.Count != 0 && !settings.names.Contains(n.username)))
					{
						return false;
					}
					if (!settings.owner.getWorldFieldInfo(AP.cid2wid(n.cid), out fif, out tmperr) && (tmperr != yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628) || !settings.owner.getWorldFieldInfo(AP.cid2wid(n.cid), out fif, out tmperr)))
					{
						return false;
					}
					if (fif.level < settings.levelMin || fif.level > settings.LevelMax)
					{
						return false;
					}
					wild = settings.wlist.Find((DraneTro.rObjects.rxsWild mn) => mn.wid == fif.wid);
					if (wild != null)
					{
						wild.level = fif.level;
					}
					break;
				default:
					return false;
				}
				// Mode 7 keeps the server level written above. Every other accepted city marks its
				// field entry with level 20, so in mode 0 the fetched level is overwritten.
				if (settings.userType == 7)
				{
					return true;
				}
				int wid = AP.cid2wid(n.cid);
				wild = settings.wlist.Find((DraneTro.rObjects.rxsWild mn) => mn.wid == wid);
				if (wild != null)
				{
					wild.level = 20;
				}
				return true;
			}
		}

		private sealed class CityMatch
		{
			public GameControl.CityFilter filter;

			public GameControl.CityFilterSettings settings;

			public List<DraneTro.rObjects.CityInfo> result_q;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool IsMatchedCity(DraneTro.rObjects.rxsWild n)
			{
				// Only world-city entries can match an accepted city, and each city's cid is mapped to
				// a wid for the comparison.
				if (n.type != (int)wildType.WORLD_CITY)
				{
					return false;
				}
				return result_q.Exists(delegate(DraneTro.rObjects.CityInfo m)
				{
					return AP.cid2wid(m.cid) == n.wid;
				});
			}
		}

		private sealed class gk
		{
			public GameControl.CityFilter bee;

			public GameControl.CityFilterSettings bef;

			public List<DraneTro.rObjects.rxsWild> queryw;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool beg(DraneTro.rObjects.rxsWild n)
			{
				// Returns true only for entries that are not world cities and whose wid is absent from
				// queryw.
				if (n.type == (int)wildType.WORLD_CITY)
				{
					return false;
				}
				return !queryw.Exists(delegate(DraneTro.rObjects.rxsWild m)
				{
					return m.wid == n.wid;
				});
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool beh(DraneTro.rObjects.rxsWild n)
			{
				if (n.type == (int)wildType.WORLD_CITY)
				{
					return false;
				}
				// beh also drops fields without a positive ownnercid.
				if (n.ownnercid <= 0)
				{
					return false;
				}
				return !queryw.Exists(delegate(DraneTro.rObjects.rxsWild m)
				{
					return m.wid == n.wid;
				});
			}
		}

		private sealed partial class gn
		{
			public GameControl.gk beq;

			public GameControl.CityFilter ber;

			public GameControl.CityFilterSettings bes;

			public int trytime;

			public DraneTro.rObjects.FieldInfo n;
		}
	}
}
