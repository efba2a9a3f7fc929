/*
 * A serializable record of one hero: ids, name, state, level, experience, loyalty, type, force,
 * speed and three sets of stat values. ToString formats it as a single display line. Only the
 * c-prefixed stats, level, state and npc status appear in that line. The t and t1 values, exp,
 * loyalty, force and speed are stored but not shown. Because the type is marked Serializable, the
 * private fields below form the serialized shape, so renaming, removing or retyping them changes
 * data written by earlier builds.
 */
using System;
using DraneTro.Command;

namespace DraneTro.rObjects
{
	[Serializable]
	internal class ItemHero
	{
		private int _cid;
		private int _hid;
		private string _hname;
		private int _state;
		private int _level;
		private int _npcid;
		private int _exp;
		private int _cCommand;
		private int _cAffairs;
		private int _cBravery;
		private int _cWisdom;
		private int _loyalty;
		private int _herotype;
		private int _force;
		private int _tCommand;
		private int _tAffairs;
		private int _tBravery;
		private int _tWisdom;
		private int _t1Affairs;
		private int _t1Bravery;
		private int _t1Wisdom;
		private int _speed;
		private int _forceMax;

		public int cid
		{
			get
			{
				return this._cid;
			}
			set
			{
				this._cid = value;
			}
		}

		public int hid
		{
			get
			{
				return this._hid;
			}
			set
			{
				this._hid = value;
			}
		}

		public string hname
		{
			get
			{
				return this._hname;
			}
			set
			{
				this._hname = value;
			}
		}

		public int state
		{
			get
			{
				return this._state;
			}
			set
			{
				this._state = value;
			}
		}

		public int level
		{
			get
			{
				return this._level;
			}
			set
			{
				this._level = value;
			}
		}

		public int npcid
		{
			get
			{
				return this._npcid;
			}
			set
			{
				this._npcid = value;
			}
		}

		public int exp
		{
			get
			{
				return this._exp;
			}
			set
			{
				this._exp = value;
			}
		}

		public int cCommand
		{
			get
			{
				return this._cCommand;
			}
			set
			{
				this._cCommand = value;
			}
		}

		public int cAffairs
		{
			get
			{
				return this._cAffairs;
			}
			set
			{
				this._cAffairs = value;
			}
		}

		public int cBravery
		{
			get
			{
				return this._cBravery;
			}
			set
			{
				this._cBravery = value;
			}
		}

		public int cWisdom
		{
			get
			{
				return this._cWisdom;
			}
			set
			{
				this._cWisdom = value;
			}
		}

		public int loyalty
		{
			get
			{
				return this._loyalty;
			}
			set
			{
				this._loyalty = value;
			}
		}

		public int herotype
		{
			get
			{
				return this._herotype;
			}
			set
			{
				this._herotype = value;
			}
		}

		public int force
		{
			get
			{
				return this._force;
			}
			set
			{
				this._force = value;
			}
		}

		public int tCommand
		{
			get
			{
				return this._tCommand;
			}
			set
			{
				this._tCommand = value;
			}
		}

		public int tAffairs
		{
			get
			{
				return this._tAffairs;
			}
			set
			{
				this._tAffairs = value;
			}
		}

		public int tBravery
		{
			get
			{
				return this._tBravery;
			}
			set
			{
				this._tBravery = value;
			}
		}

		public int tWisdom
		{
			get
			{
				return this._tWisdom;
			}
			set
			{
				this._tWisdom = value;
			}
		}

		public int t1Affairs
		{
			get
			{
				return this._t1Affairs;
			}
			set
			{
				this._t1Affairs = value;
			}
		}

		public int t1Bravery
		{
			get
			{
				return this._t1Bravery;
			}
			set
			{
				this._t1Bravery = value;
			}
		}

		public int t1Wisdom
		{
			get
			{
				return this._t1Wisdom;
			}
			set
			{
				this._t1Wisdom = value;
			}
		}

		public int speed
		{
			get
			{
				return this._speed;
			}
			set
			{
				this._speed = value;
			}
		}

		public int forceMax
		{
			get
			{
				return this._forceMax;
			}
			set
			{
				this._forceMax = value;
			}
		}

		/// <summary>
		/// The hero id under the name the task worker matches on.
		/// </summary>
		public int HeroId
		{
			get
			{
				return this._hid;
			}
		}

		/// <summary>
		/// The hero's bravery, cBravery plus tBravery, which the chief swap compares with its
		/// minimum.
		/// </summary>
		public int l
		{
			get
			{
				return this._tBravery + this._cBravery;
			}
		}

		public override string ToString()
		{
			string str = null;
			// A hid of zero or less marks an entry shown by name alone, which may be null. No
			// stats appear for it.
			if (this.hid <= 0)
			{
				str = this.hname;
				return str;
			}
			// The int state is cast to aHeroState so that the enum name, or the bare number for an
			// undefined value, is printed.
			aHeroState state = (aHeroState) this.state;
			// The name is padded to width 8 so the columns line up. Two spaces come before "Lv",
			// and " npc" is added only when npcid is positive.
			str = string.Format("{0} {1} {2} {3} {4} {5}  Lv{6} {7}", new object[] { PublicClass.PadRightEx(this.hname, 8, ' '), state, this.cCommand, this.cAffairs, this.cBravery, this.cWisdom, this.level, (this.npcid > 0) ? " npc" : "" });
			return str;
		}
	}
}
