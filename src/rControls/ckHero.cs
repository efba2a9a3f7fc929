/*
 * Plain holder for a hero's command, affairs, bravery, force, wisdom, level, maximum level and
 * energy values plus a checked flag, with no logic of its own.
 */
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Properties;

namespace DraneTro.rControls
{
    class ckHero
    {
        public int command { get; set; }

        public int affairs { get; set; }

        public int bravery { get; set; }

        public int force { get; set; }

        public bool mjchecked { get; set; }

        public int wisdom { get; set; }
        public int level { get; set; }
        public int levelMax { get; set; }

        public int energy { get; set; }

        public ckHero()
        {
        }
    }
}
