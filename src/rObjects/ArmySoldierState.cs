/*
 * One soldier type as the barracks dialog reports it: stats, costs and whether it can be drafted.
 * Draft and Soldier are the names the training worker gives the draft queue and soldier lists.
 */
namespace DraneTro.rObjects
{
    class ArmySoldierState
    {
        public int sid;
        public string sname;
        public int count;
        public int hp;
        public int ap;
        public int dp;
        public int range;
        public int speed;
        public int carry;
        public bool can_draft;
        public int food_use;
        public int woodNeed;
        public int rockNeed;
        public int ironNeed;
        public int foodNeed;
        public int goldNeed;
        public int peopleNeed;
        public int draft_time;
    }

    class Draft : ArmyDraftState
    {
    }

    class Soldier : ArmySoldierState
    {
    }
}
