/*
 * Turns server replies for one city into typed lists and stores them on the rxCity passed in. Each
 * handler casts its reply to an array of ASObject maps. It builds one object per entry, reading
 * values under keys returned by D75ygOBQH and converting them with AP.INT or AP.STR. It then
 * replaces the matching list on the city with a freshly built one, so earlier entries are dropped
 * rather than merged. Heroes also get a status text from lookup tables, and buildings get a grid
 * position unpacked from one packed number.
 */
#pragma warning disable 1591

namespace DraneTro.rControls
{
    using FluorineFx;
    using DraneTro.rObjects;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// Builds the city's hero list. When arg1 is not an object array, the city still receives
        /// an empty list, so City.Heros never keeps the heroes from an earlier reply.
        /// </summary>
        private void onLoadHeroList(object arg1, rxCity City)
        {
            object[] objArray;
            List<rxHero> list;
            object[] objArray2;
            int num;
            ASObject obj2;
            rxHero hero;
            objArray = arg1 as object[];
            list = new List<rxHero>();
            if (objArray != null)
            {
                objArray2 = objArray;
                for (num = 0; num < objArray2.Length; num++)
                {
                    obj2 = objArray2[num] as ASObject;
                    hero = new rxHero();
                    // Every field is read by key and converted by AP.INT or AP.STR. The same key
                    // numbers recur in the other handlers for level, state, cid and count, so a
                    // key change must be made in each place.
                    hero.hid = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(35960)]);
                    hero.name = AP.STR(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33886)]);
                    hero.level = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33956)]);
                    hero.exp = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36010)]);
                    hero.state = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(35996)]);
                    hero.face = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(35984)]);
                    hero.cid = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(388)]);
                    hero.wisdom_add = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36214)]);
                    hero.bravery_add = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36188)]);
                    hero.affairs_add = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36162)]);
                    hero.energy = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36582)]);
                    hero.energy_max = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36598)]);
                    hero.hero_health = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36534)]);
                    hero.loyalty = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36496)]);
                    hero.herotype = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36514)]);
                    hero.wisdom_base = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36136)]);
                    hero.bravery_base = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36108)]);
                    hero.affairs_base = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36080)]);
                    hero.command_base = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36020)]);
                    hero.force_max = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36560)]);
                    hero.attack_add_on = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36434)]);
                    hero.defence_add_on = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36464)]);
                    hero.bravery_add_on = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36270)]);
                    hero.wisdom_add_on = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36302)]);
                    hero.command_add_on = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36048)]);
                    hero.affairs_add_on = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36238)]);
                    hero.speed_add_on = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36406)]);
                    hero.npcid = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(35970)]);
                    hero.energy_max_add_on = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36368)]);
                    hero.force_max_add_on = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36332)]);
                    // A nonzero hero_health takes priority and indexes HERO_HEALTH_ARRAY, so a
                    // hero with health 2 shows entry 2 of that table whatever its state. Only when
                    // health is 0 does state index HERO_STATE_ARRAY, and both values must fall
                    // inside their table's range.
                    if (hero.hero_health != 0)
                    {
                        hero.statename = AP.HERO_HEALTH_ARRAY[hero.hero_health];
                    }
                    else
                    {
                        hero.statename = AP.HERO_STATE_ARRAY[hero.state];
                    }
                    list.Add(hero);
                }
            }
            // Assigned after the loop, so the city sees the complete list in one step.
            City.Heros = list;
        }

        /// <summary>
        /// Reads each soldier's sid and count into a new list that replaces City.Soldiers as a
        /// whole.
        /// </summary>
        private void onLoadSoldierList(object arg1, rxCity City)
        {
            object[] objArray;
            List<rxSoldier> list;
            int num;
            ASObject obj2;
            rxSoldier soldier;
            objArray = arg1 as object[];
            list = new List<rxSoldier>();
            for (num = 0; num < objArray.Length; num++)
            {
                obj2 = objArray[num] as ASObject;
                soldier = new rxSoldier();
                soldier.sid = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33898)]);
                soldier.count = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)]);
                list.Add(soldier);
            }
            City.Soldiers = list;
        }

        /// <summary>
        /// Follows the soldier pattern with did in place of sid; both handlers read count under the
        /// same key.
        /// </summary>
        private void onLoadDefenceList(object arg1, rxCity City)
        {
            object[] objArray;
            int num;
            List<rxDefence> list;
            ASObject obj2;
            rxDefence defence;
            objArray = arg1 as object[];
            list = new List<rxDefence>();
            for (num = 0; num < objArray.Length; num++)
            {
                obj2 = objArray[num] as ASObject;
                defence = new rxDefence();
                defence.did = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36636)]);
                defence.count = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)]);
                list.Add(defence);
            }
            City.Defences = list;
        }

        private void onLoadAlarm(object arg1)
        {
            ASObject obj2;
            if (arg1 is ASObject)
            {
                obj2 = arg1 as ASObject;
            }
        }

        /// <summary>
        /// Builds the city's building list and also records the level of the building whose bid is
        /// 6 in city.govermentLevel. If several entries have bid 6, the last one wins; if none
        /// does, that field keeps its earlier value.
        /// </summary>
        private void onGetCityBuilding(object arg1, rxCity city)
        {
            object[] objArray;
            List<rxBuild> list;
            int num;
            rxBuild build;
            ASObject obj2;
            int num2;
            objArray = arg1 as object[];
            list = new List<rxBuild>();
            list.Clear();
            for (num = 0; num < objArray.Length; num++)
            {
                build = new rxBuild();
                obj2 = objArray[num] as ASObject;
                build.id = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(6916)]);
                build.bid = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(25322)]);
                build.level = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33956)]);
                build.state = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(35996)]);
                build.cid = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(388)]);
                build.state_starttime = AP.STR(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36654)]);
                build.state_endtime = AP.STR(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36688)]);
                build.state_timeleft = AP.STR(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36718)]);
                // One packed number holds three parts: the hundreds and above give inner, the tens
                // digit gives X, and the units digit gives Y. For 1234, inner is 12 and the
                // remainder is 1234 - 1200 = 34, so X is 3 and Y is 4.
                build.inner = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36646)]) / 100;
                // Subtracting inner * 100 leaves only the last two digits, which keeps X and Y
                // within 0 to 9 for non-negative values.
                num2 = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36646)]) - (build.inner * 100);
                build.X = num2 / 10;
                build.Y = num2 % 10;
                list.Add(build);
                // This check runs after the entry is added, so the building stays in the list
                // whichever branch is taken.
                if (build.bid == 6)
                {
                    city.govermentLevel = build.level;
                }
            }
            // Replaces city.Builds only after every entry has been parsed.
            city.Builds = list;
        }

        /// <summary>
        /// Builds the technology list from tid and level pairs, reading level under the same key as
        /// hero and building levels. The new list replaces city.Technologys.
        /// </summary>
        private void onGetCityTechnology(object arg1, rxCity city)
        {
            object[] objArray;
            List<rxTechnology> list;
            int num;
            rxTechnology technology;
            ASObject obj2;
            objArray = arg1 as object[];
            list = new List<rxTechnology>();
            for (num = 0; num < objArray.Length; num++)
            {
                technology = new rxTechnology();
                obj2 = objArray[num] as ASObject;
                technology.tid = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(31850)]);
                technology.level = AP.INT(obj2[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33956)]);
                list.Add(technology);
            }
            city.Technologys = list;
        }
    }
}
