/*
 * State of the program's own (bot) account and the small helpers every part shares.
 * loginmodel 0 licenses each game account on its own (GameControl.checkAuth); 1 is the bot-account
 * login, whose tier FY_type caps the tab count and sets the VIP level. IsVipFunction says which
 * automated tasks need the VIP level; EnabledType which tasks a game type offers. PadRightEx pads
 * text to a display width in which a CJK character takes two columns. PopMessag shows a text in
 * the bubble window. The CheckContent helpers serve the settings boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rObjects;

namespace DraneTro
{
    internal static class PublicClass
    {
        /// <summary>0 每个游戏账号单独授权, 1 助手账号登录.</summary>
        public static int loginmodel;
        /// <summary>助手账号.</summary>
        public static string passport = "";
        public static string password = "";
        /// <summary>授权类型: 0 非工会会员, 1 普通, 2 高级, 3 至尊, 5 特约.</summary>
        public static int FY_type;
        /// <summary>到期时间.</summary>
        public static string FY_valuetime = "";
        /// <summary>会话号, compared with the session check's reply.</summary>
        public static int FY_ssesion;
        /// <summary>Cleared around the startup update check.</summary>
        public static string pubLoginLock = "";
        /// <summary>Name of the settings package zipped in the game folder and sent to the vendor.</summary>
        public static string CONFIG_FOLDER_PATH = "config.zip";
        /// <summary>官职 (hero extName) listed by the famous-general query.</summary>
        public static List<string> LowerVocations = new List<string>();

        /// <summary>
        /// Tasks that only the VIP level may run. 自动出征 and 自动内政 are left out: their workers
        /// check the VIP level inside and hold back only the VIP parts for other users.
        /// </summary>
        public static bool IsVipFunction(AutoType at)
        {
            switch (at)
            {
                case AutoType.自动科技:
                case AutoType.招募兵将:
                case AutoType.据点战场:
                case AutoType.自动历练:
                case AutoType.任务设置:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Every task type from 自动养兵 on is offered for every game type.
        /// </summary>
        public static bool EnabledType(AutoType at, gameType gt)
        {
            return at >= AutoType.自动养兵;
        }

        /// <summary>
        /// Pads s with c up to width columns, counting a character above U+00FF as two columns;
        /// text already that wide is returned unchanged.
        /// </summary>
        public static string PadRightEx(string s, int width, char c)
        {
            s = s ?? "";
            int w = s.Sum(ch => ch > '\u00ff' ? 2 : 1);
            return w >= width ? s : s + new string(c, width - w);
        }

        /// <summary>
        /// Shows m's text in the bubble window; may be called from any thread.
        /// </summary>
        public static void PopMessag(object m)
        {
            aFormPaoPao.PopMessage(m == null ? "" : m.ToString());
        }

        /// <summary>
        /// Tidies a box holding a list of names: full-width commas, semicolons, spaces and line
        /// breaks become one comma, blanks and repeats are dropped.
        /// </summary>
        public static void CheckContent(TextBox tb)
        {
            string[] words = tb.Text.Split(new char[] { ',', '，', ';', '；', ' ', '\u3000', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            tb.Text = string.Join(",", words.Distinct().ToArray());
        }

        /// <summary>
        /// A ticked box asks for the account it is bound to and keeps it in Tag; cancelling keeps
        /// the binding it had.
        /// </summary>
        public static void CheckContentZhanSu(CheckBox ck)
        {
            if (!ck.Checked) return;
            string s = Microsoft.VisualBasic.Interaction.InputBox("\"" + ck.Text + "\"需要绑定账户", ck.Text, AP.STR(ck.Tag), -1, -1).Trim();
            if (s != "") ck.Tag = s;
        }

        /// <summary>
        /// Shows the account a box is bound to.
        /// </summary>
        public static void CheckContentZhanSuView(CheckBox ck)
        {
            MessageBox.Show(AP.STR(ck.Tag) == "" ? "\"" + ck.Text + "\"需要绑定账户" : AP.STR(ck.Tag), ck.Text);
        }
    }
}
