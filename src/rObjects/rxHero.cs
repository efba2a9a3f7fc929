/*
 * Holds one hero's data as plain mutable fields behind get/set properties, with no logic between
 * them. Identity numbers, name, level and experience sit beside stat parts kept separately as
 * base, add and add_on values, plus current and maximum force and energy. No property derives a
 * total or checks a range, so any sum or cap is left to the code that fills or reads the object.
 * The constructor sets no field, so a new hero starts with every number at zero and both strings
 * null until a caller assigns them.
 */
using System.Timers;
using Abv9LVGLme6DnuTi2C;

namespace DraneTro.rObjects
{
	internal class rxHero
	{
		private int _hid;

		private int _uid;

		private string _name;

		private int _npcid;

		private string _statename;

		private int _face;

		private int _cid;

		private int _state;

		/// <summary>
		/// level and exp are stored independently; changing exp never updates level.
		/// </summary>
		private int _level;

		private int _exp;

		/// <summary>
		/// Command has only a base and an add_on part, unlike affairs, bravery and wisdom, which
		/// also carry an add part.
		/// </summary>
		private int _command_base;

		private int _command_add_on;

		private int _affairs_base;

		private int _bravery_base;

		private int _wisdom_base;

		private int _affairs_add;

		private int _bravery_add;

		private int _wisdom_add;

		private int _affairs_add_on;

		private int _bravery_add_on;

		private int _wisdom_add_on;

		/// <summary>
		/// These bonuses for the maxima and for speed, attack and defence have no matching base
		/// field in this class.
		/// </summary>
		private int _force_max_add_on;

		private int _energy_max_add_on;

		private int _speed_add_on;

		private int _attack_add_on;

		private int _defence_add_on;

		private int _loyalty;

		private int _herotype;

		private int _hero_health;

		/// <summary>
		/// Current force is stored apart from _force_max, and a value above the maximum is accepted
		/// as given.
		/// </summary>
		private int _force;

		private int _force_max;

		private int _energy;

		private int _energy_max;

		private int _210;

		private int _210012;

		private int _kingLevel;

		/// <summary>
		/// Every property below passes straight through to its backing field, so a read returns
		/// exactly what was last assigned, or zero or null before that.
		/// </summary>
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

		public int uid
		{
			get
			{
				return this._uid;
			}
			set
			{
				this._uid = value;
			}
		}

		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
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

		public string statename
		{
			get
			{
				return this._statename;
			}
			set
			{
				this._statename = value;
			}
		}

		public int face
		{
			get
			{
				return this._face;
			}
			set
			{
				this._face = value;
			}
		}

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

		public int command_base
		{
			get
			{
				return this._command_base;
			}
			set
			{
				this._command_base = value;
			}
		}

		public int command_add_on
		{
			get
			{
				return this._command_add_on;
			}
			set
			{
				this._command_add_on = value;
			}
		}

		public int affairs_base
		{
			get
			{
				return this._affairs_base;
			}
			set
			{
				this._affairs_base = value;
			}
		}

		public int bravery_base
		{
			get
			{
				return this._bravery_base;
			}
			set
			{
				this._bravery_base = value;
			}
		}

		public int wisdom_base
		{
			get
			{
				return this._wisdom_base;
			}
			set
			{
				this._wisdom_base = value;
			}
		}

		public int affairs_add
		{
			get
			{
				return this._affairs_add;
			}
			set
			{
				this._affairs_add = value;
			}
		}

		public int bravery_add
		{
			get
			{
				return this._bravery_add;
			}
			set
			{
				this._bravery_add = value;
			}
		}

		public int wisdom_add
		{
			get
			{
				return this._wisdom_add;
			}
			set
			{
				this._wisdom_add = value;
			}
		}

		public int affairs_add_on
		{
			get
			{
				return this._affairs_add_on;
			}
			set
			{
				this._affairs_add_on = value;
			}
		}

		public int bravery_add_on
		{
			get
			{
				return this._bravery_add_on;
			}
			set
			{
				this._bravery_add_on = value;
			}
		}

		public int wisdom_add_on
		{
			get
			{
				return this._wisdom_add_on;
			}
			set
			{
				this._wisdom_add_on = value;
			}
		}

		public int force_max_add_on
		{
			get
			{
				return this._force_max_add_on;
			}
			set
			{
				this._force_max_add_on = value;
			}
		}

		public int energy_max_add_on
		{
			get
			{
				return this._energy_max_add_on;
			}
			set
			{
				this._energy_max_add_on = value;
			}
		}

		public int speed_add_on
		{
			get
			{
				return this._speed_add_on;
			}
			set
			{
				this._speed_add_on = value;
			}
		}

		public int attack_add_on
		{
			get
			{
				return this._attack_add_on;
			}
			set
			{
				this._attack_add_on = value;
			}
		}

		public int defence_add_on
		{
			get
			{
				return this._defence_add_on;
			}
			set
			{
				this._defence_add_on = value;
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

		public int hero_health
		{
			get
			{
				return this._hero_health;
			}
			set
			{
				this._hero_health = value;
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

		/// <summary>
		/// Lowering the maximum does not cut force down to it, and the same holds for energy and
		/// energy_max.
		/// </summary>
		public int force_max
		{
			get
			{
				return this._force_max;
			}
			set
			{
				this._force_max = value;
			}
		}

		public int energy
		{
			get
			{
				return this._energy;
			}
			set
			{
				this._energy = value;
			}
		}

		public int energy_max
		{
			get
			{
				return this._energy_max;
			}
			set
			{
				this._energy_max = value;
			}
		}

		/// <summary>
		/// The property _12 reads and writes the field _210, so the property and field names do not
		/// match here.
		/// </summary>
		public int _12
		{
			get
			{
				return this._210;
			}
			set
			{
				this._210 = value;
			}
		}

		/// <summary>
		/// The property _10012 is backed by the field _210012.
		/// </summary>
		public int _10012
		{
			get
			{
				return this._210012;
			}
			set
			{
				this._210012 = value;
			}
		}

		public int kingLevel
		{
			get
			{
				return this._kingLevel;
			}
			set
			{
				this._kingLevel = value;
			}
		}

		/// <summary>
		/// The constructor's only work is the call to QG1JNMDDCVMQeEY2Tq.ceq(); every value comes
		/// from later property assignments.
		/// </summary>
		public rxHero()
		{
			QG1JNMDDCVMQeEY2Tq.ceq();
		}
	}
}
