using System.Collections.Generic;
using System.Linq;
using DraneTro.rControls;
using DraneTro.rObjects;
using Xunit;

namespace DraneTro.Tests
{
    public class DataTests
    {
        [Fact]
        public void Enemy_troop_line_names_the_enemy_at_the_start_and_the_city_at_the_target()
        {
            EnemyTroop t = new EnemyTroop { cid = 123456, targetcid = 200300, enemyuser = "Foe", origincity = "Nest", targetcity = "Home", soldiers = "" };
            string line = t.ToString();
            Assert.Contains("出发地：" + AP.GetCityPosPad(123456) + "<Foe> ", line);
            Assert.Contains("目标地：" + AP.GetCityPosPad(200300) + "<Home> ", line);
        }

        [Fact]
        public void War_operation_reads_back_both_record_forms_and_refuses_a_short_one()
        {
            WarOpration wo;
            Assert.True(WarOpration.Trypares("3 ,5 ,2 ,15,1 ,40", out wo));
            Assert.Equal("3,5,2,15,1,40", wo.ToFormatString1());
            Assert.True(WarOpration.Trypares("3,5,2,15,1", out wo));
            Assert.Equal(0, wo.distance);
            Assert.False(WarOpration.Trypares("3,5", out wo));
            Assert.Null(wo);
        }

        [Fact]
        public void Barracks_of_one_level_are_ordered_by_id_through_their_token()
        {
            List<rxBuild> builds = new List<rxBuild> { new rxBuild { id = 9, level = 5 }, new rxBuild { id = 4, level = 5 }, new rxBuild { id = 7, level = 3 } };
            List<int> ids = builds.OrderBy(p => int.Parse(p.bLevel)).ThenBy(p => p.bToken).Select(p => p.id).ToList();
            Assert.Equal(new List<int> { 7, 4, 9 }, ids);
        }

        [Fact]
        public void Armour_picker_keeps_ticks_when_the_list_is_set_again()
        {
            Armor a = new Armor { sid = 1, name = "a" };
            Armor b = new Armor { sid = 2, name = "b" };
            using (rxp_AmrorCheck check = new rxp_AmrorCheck())
            {
                check.SetArmor(new List<Armor> { a, b });
                CheckedListBoxOf(check).SetItemChecked(1, true);
                Armor b2 = new Armor { sid = 2, name = "b" };
                check.SetArmor(new List<Armor> { a, b2, new Armor { sid = 3, name = "c" } });
                Assert.Same(b2, Assert.Single(check.getResultArmors()));
            }
        }

        private static System.Windows.Forms.CheckedListBox CheckedListBoxOf(rxp_AmrorCheck check)
        {
            return (System.Windows.Forms.CheckedListBox)check.Controls[0];
        }
    }
}
