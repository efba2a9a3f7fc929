using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro
{
    static class Program
    {
        /// <summary>
        /// Put before the error texts the game tabs show.
        /// </summary>
        internal static string tiptitle = "热血风云：";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The local cache (Data.dat) and the update files are named relative to the program's folder.
            Directory.SetCurrentDirectory(Application.StartupPath);
            Init(Application.StartupPath);
            Application.Run(new Form1());
        }

        /// <summary>
        /// What Form1 and the rest read but nothing else sets: the settings folders under folder,
        /// the log worker, the building slot table, the vendor addresses (App.config appSettings)
        /// and this build's version.
        /// </summary>
        internal static void Init(string folder)
        {
            AP.configpath = Path.Combine(folder, "config") + Path.DirectorySeparatorChar;
            AP.buildpath = Path.Combine(AP.configpath, "build") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(AP.buildpath);
            AP.Log = new Log();
            AD.AllFirst();
            AD.AccessHost = ConfigurationManager.AppSettings["AccessHost"] ?? "";
            ConstVal.APPHost = ConfigurationManager.AppSettings["APPHost"] ?? "";
            BasePub.curVersion = typeof(Program).Assembly.GetName().Version.ToString();
            BasePub.AD1 = BasePub.AD2 = BasePub.AD3 = BasePub.AD4 = BasePub.AD5 = "";
        }
    }
}
