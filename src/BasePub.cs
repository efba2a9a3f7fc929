/*
 * Program-wide values of this build and of the vendor's last version reply: Program.Main sets
 * curVersion and the ad links, ConfigReLoad sets isTest, and Form1's startup update check fills
 * newVersion, updateUrl and AD1..AD5 from the reply.
 */
namespace DraneTro
{
    internal static class BasePub
    {
        /// <summary>调试模式 (ConfigSystem.IsTest): workers then show their exceptions.</summary>
        public static bool isTest;
        /// <summary>本地版本 (a.b.c.d).</summary>
        public static string curVersion = "";
        /// <summary>服务器上的最新版本.</summary>
        public static string newVersion = "";
        /// <summary>服务器更新补丁文件.</summary>
        public static string updateUrl = "";
        /// <summary>官方更新地址.</summary>
        public static string downaddr = "";
        /// <summary>客服页面.</summary>
        public static string kefuUrl = "";
        /// <summary>
        /// Ad links "text|url"; GameControl.IniLink splits them, so they are never null before the
        /// first reply.
        /// </summary>
        public static string AD1 = "";
        public static string AD2 = "";
        public static string AD3 = "";
        public static string AD4 = "";
        public static string AD5 = "";

        /// <summary>
        /// Captions of the session's remote jobs.
        /// </summary>
        internal static class Sespa
        {
            /// <summary>Caption passed with the settings package fetched before a game starts.</summary>
            public static string msg1 = "下载配置包:";
        }
    }
}
