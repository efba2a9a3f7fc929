/*
 * Report data record whose ToString builds a one-line summary from its title and city fields.
 */
namespace DraneTro.rObjects
{
  internal class Report
  {
    public int id;
    public int origincid;
    public string origincity;
    public int happencid;
    public string happencity;
    public int title;
    public int type;
    public int time;
    public int read;
    public int battleid;
    public int from_battlenet;

    public override string ToString()
    {
      string str1 = "";
      // Only titles 23 and 46 get a label; any other title leaves it empty, so the line starts
      // with ": ".
      switch (title)
      {
        case 23:
          str1 = "侦查";
          break;
        case 46:
          str1 = "骚扰";
          break;
      }
      return string.Format("{0}: {1}-{2} 抵达 {3}-{4}", str1, AP.GetCityPos(origincid), origincity, AP.GetCityPos(happencid), happencity);
    }
  }
}
