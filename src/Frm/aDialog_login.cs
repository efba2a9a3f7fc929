/*
 * 授权登录对话框：只有 getMailPassport 留存（GameControl.CityInfo.cs 的非工会会员检查用它）。
 */
namespace DraneTro.Frm
{
    internal class aDialog_login
    {
        /// <summary>
        /// 邮箱形式的授权帐号对应的游戏帐号：'@' 之前的部分；不是邮箱则原样返回。
        /// </summary>
        public static string getMailPassport(string passport)
        {
            int at = passport.IndexOf('@');
            return at > 0 ? passport.Substring(0, at) : passport;
        }
    }
}
