/*
 * Plain record with no methods, holding stype and two action and target pairs.
 */
namespace DraneTro.rObjects
{
  internal class EnemyAction
  {
    public int stype;
    public int action;
    public int target;
    public int action2;
    public int target2;
  }
}
