/*
 * Holds program options as text pairs in mydir and game account entries in list. Typed properties
 * read options through getKeyValue and fall back to a fixed default when a key is absent or blank,
 * and write them back as text through setKeyValue. ConfigIni reads the file into a DataSet whose
 * first table holds the key/value pairs and whose second holds the account rows, then rebuilds
 * mydir and list from it. ConfigSave does the reverse, so the table order and column names used on
 * both sides must match.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DraneTro.rObjects;

namespace DraneTro.rConfigs
{
    partial class ConfigSystem
    {
        public const string IsTestKey = "IsTest";
        public const string HotkeyKey = "Hotkey";
        public const string ScanBuildKey = "ScanBuild";
        public const string DailiEnabledKey = "DailiEnabled";
        public const string DailiKey = "Daili";
        public const string ScanWaringKey = "ScanWaring";
        public const string ScanWarBookKey = "ScanWarBook";
        public const string ScanAutoTroopKey = "ScanAutoTroop";
        public const string ScanKeJiKey = "ScanKeJi";
        public const string ScanSoilderKey = "ScanSoilder";
        public const string loginModleKey = "loginModle";
        public const string loginPassPortKey = "loginPassPort";
        public const string loginPassWordKey = "loginPassWord";
        public const string loginRememberKey = "loginRemember";

        /// <summary>
        /// Empty options and no accounts until ConfigIni loads the file.
        /// </summary>
        public ConfigSystem()
        {
            mydir = new Dictionary<string, string>();
            list = new List<PageParmeter>();
        }

        /// <summary>
        /// Reads the stored "curDate" entry and, when it is absent or blank, returns today's local
        /// date formatted as yyyy-MM-dd. There is no setter, so the entry only changes through
        /// setKeyValue or the loaded file.
        /// </summary>
        public string curdate
        {
            get
            {
                string s;
                DateTime dt = DateTime.Now;
                dt = dt.Date;
                s = getKeyValue("curDate");
                if (s == "")
                {
                    s = dt.ToString("yyyy-MM-dd");
                }
                return s;
            }
        }
        public bool IsTest
        {
            // The value is written as bool.ToString text ("True" or "False") and read back through
            // AP.BIT; an unset key passes an empty string to AP.BIT.
            get { return AP.BIT( getKeyValue(IsTestKey)); }
            set { setKeyValue(IsTestKey, value.ToString()); }
        }

        public int Hotkey
        {
            // Unset or blank returns 36, and a stored value returns AP.INT of it. If AP.INT
            // throws, the result is 0 rather than the default. The interval properties below
            // follow the same pattern with their own defaults: ScanBuild 120, ScanWaring 30,
            // ScanWarBook 50, ScanAutoTroop 60, ScanKeJi 600, ScanInqueueSoilder 900.
            get 
            {
                try
                {
                    string s;
                    s = getKeyValue(HotkeyKey);
                    if (s == "")
                    {
                        return 36;
                    }
                    else
                    {
                        return AP.INT(s);
                    }
                }
                catch
                {
                    return 0;
                }
            }
            set { setKeyValue(HotkeyKey, value.ToString()); }
        }
        public int ScanBuild
        {
            get
            {
                try
                {
                    string s = getKeyValue(ScanBuildKey);
                    if (s == "")
                    {
                        return 120;
                    }
                    else
                    {
                        return AP.INT(s);
                    }
                }
                catch
                {
                    return 0;
                }
            }
            set { setKeyValue(ScanBuildKey, value.ToString()); }
        }
        public bool DailiEnabled
        {
            get { return AP.BIT( getKeyValue(DailiEnabledKey)); }
            set { setKeyValue(DailiEnabledKey, value.ToString()); }
        }
        public String Daili
        {
            // Falls back to a fixed host:port string when unset.
            get 
            {
                string s;
                s = getKeyValue(DailiKey);
                if (s == "")
                {
                    s = "127.0.0.1:8080";
                }
                return s; 
            }
            // The setter calls ToString on the value, so assigning null throws
            // NullReferenceException instead of storing anything.
            set { setKeyValue(DailiKey, value.ToString()); }
        }
        public int ScanWaring
        {
            get
            {
                try
                {
                    string s = getKeyValue(ScanWaringKey);
                    if (s == "")
                    {
                        return 30;
                    }
                    else
                    {
                        return AP.INT(s);
                    }
                }
                catch
                {
                    return 0;
                }
            }
            set { setKeyValue(ScanWaringKey, value.ToString()); }
        }
         public int ScanWarBook
        {
             get
             {
                 try
                 {
                     string s = getKeyValue(ScanWarBookKey);
                     if (s == "")
                     {
                         return 50;
                     }
                     else
                     {
                         return AP.INT(s);
                     }
                 }
                 catch
                 {
                     return 0;
                 }
             }
            set { setKeyValue(ScanWarBookKey, value.ToString()); }
        }
        public int ScanAutoTroop
        {
            get
            {
                try
                {
                    string s = getKeyValue(ScanAutoTroopKey);
                    if (s == "")
                    {
                        return 60;
                    }
                    else
                    {
                        return AP.INT(s);
                    }
                }
                catch
                {
                    return 0;
                }
            }
            set { setKeyValue(ScanAutoTroopKey, value.ToString()); }
        }
        public int ScanKeJi
        {
            get
            {
                try
                {
                    string s = getKeyValue(ScanKeJiKey);
                    if (s == "")
                    {
                        return 600;
                    }
                    else
                    {
                        return AP.INT(s);
                    }
                }
                catch
                {
                    return 0;
                }
            }
            set { setKeyValue(ScanKeJiKey, value.ToString()); }
        }
        /// <summary>
        /// Stored under ScanSoilderKey, not a key named after the property.
        /// </summary>
        public int ScanInqueueSoilder
        {
            get
            {
                try
                {
                    string s = getKeyValue(ScanSoilderKey);
                    if (s == "")
                    {
                        return 900;
                    }
                    else
                    {
                        return AP.INT(s);
                    }
                }
                catch
                {
                    return 0;
                }
            }
            set { setKeyValue(ScanSoilderKey, value.ToString()); }
        }
        public int loginModle
        {
            // The default and the error result are both 0, so an unset, blank or unconvertible
            // value all read as 0.
            get
            {
                try
                {
                    string s = getKeyValue(loginModleKey);
                    if (s == "")
                    {
                        return 0;
                    }
                    else
                    {
                        return AP.INT(s);
                    }
                }
                catch
                {
                    return 0;
                }
            }
            set { setKeyValue(loginModleKey, value.ToString()); }
        }
        public string loginPassport
        {
            // Returns the stored text, or "" when absent; the catch only guards the getKeyValue
            // call.
            get
            {
                try
                {
                    return getKeyValue(loginPassPortKey);
                }
                catch
                {
                    return "";
                }
            }
            // Stores the value unchanged, without the ToString call the other setters use.
            set { setKeyValue(loginPassPortKey, value); }
        }
        public string loginPassword
        {
            get
            {
                try
                {
                    return Unprotect(getKeyValue(loginPassWordKey));
                }
                catch
                {
                    return "";
                }
            }
            set { setKeyValue(loginPassWordKey, Protect(value)); }
        }
        public bool loginRemember
        {
            get { return AP.BIT(getKeyValue(loginRememberKey)); }
            set { setKeyValue(loginRememberKey, value.ToString()); }
        }


        /// <summary>
        /// Account entries, rebuilt from the second table by initConfigFormDataset and written back
        /// in list order by CreateDatasetFromConfig.
        /// </summary>
        public List<PageParmeter> list;


        /// <summary>
        /// Backing store for every option, keyed by the ...Key names with text values; each key
        /// appears at most once because setKeyValue overwrites.
        /// </summary>
        Dictionary<string, string> mydir;

        /* Get Key Value
         */
        public String getKeyValue(String mykey)
        {
            string r;
            // Absent keys yield "", the same value the property getters treat as unset, so a blank
            // stored value and a missing key behave alike.
            if (!mydir.ContainsKey(mykey))
            {
                r = "";
            }
            else
            {
                r = mydir[mykey];
            }
            return r;
        }

        public void setKeyValue(String mykey, String myvalue)
        {
            // Overwrites an existing key or adds a new one, so two calls with the same key leave
            // one entry holding the last value.
            if (mydir.ContainsKey(mykey))
            {
                mydir[mykey] = myvalue;
            }
            else
            {
                mydir.Add(mykey, myvalue);
            }
        }



        public void ConfigIni()
        {
            try
            {
                // loadDataSetformFile always returns two tables, and initConfigFormDataset then
                // replaces the current state from them. An exception during initialisation, such
                // as a duplicate key in the file making Dictionary.Add throw, is swallowed here.
                // That leaves mydir with the keys read so far and list unchanged.
                DataSet ds = loadDataSetformFile();
                initConfigFormDataset(ds);
            }
            catch
            {
 
            }
        }
        public void ConfigSave()
        {
            // There is no catch here, so a failure while building or writing the file reaches the
            // caller; the whole file is rewritten from the current mydir and list.
            DataSet ds = CreateDatasetFromConfig();
            SaveDatasetToFile(ds);
        }

        #region 凡是使用这些函数，都先一个catch{} 这样任何问题都不严重了
        /// <summary>
        /// dir
        /// </summary>
        /// <returns></returns>
        DataTable CreateTableDIR()
        {
            DataTable dt = new DataTable();
            dt.TableName = "dir";
            // initConfigFormDataset reads these two text columns by these exact names.
            dt.Columns.Add("key",typeof(string));
            dt.Columns.Add("value", typeof(string));
            return dt;
        }
        /// <summary>
        /// index/address/passport/password/IsAutoLogin/GameType/IsProcess
        /// </summary>
        /// <returns></returns>
        DataTable CreateTableLoginInfo()
        {
            DataTable dt = new DataTable();
            dt.TableName = "loginInfo";
            dt.Columns.Add("index", typeof(int));
            dt.Columns.Add("address", typeof(string));
            dt.Columns.Add("passport", typeof(string));
            dt.Columns.Add("password", typeof(string));
            dt.Columns.Add("autoLogin", typeof(bool));
            // Holds the integer value of gameType; autoLogin and isProcess are stored as booleans.
            dt.Columns.Add("gametype", typeof(int));
            dt.Columns.Add("isProcess", typeof(bool));
            return dt;
        }

        DataSet loadDataSetformFile()
        {
            // The same path is used by SaveDatasetToFile, so a save followed by ConfigIni
            // round-trips.
            String fileName = System.IO.Path.Combine(AP.configpath, "config.ini");
            DataSet ds = null;
            try
            {
                // A missing or unreadable file leaves ds null here instead of throwing.
                ds = DraneTro.Command.ClassXml.DataSetLoadFormXml(fileName);
            }
            catch
            {
            }
            // Anything other than a dataset with at least two tables is replaced by two empty
            // tables, for example null or a file holding only the dir table. Only the count is
            // checked, not the table names. Empty tables make initConfigFormDataset clear all
            // options and entries, so every property returns its default.
            if ((ds!=null && ds.Tables.Count >= 2) == false)
            {
                ds = new DataSet();
                ds.Tables.Add(CreateTableDIR());
                ds.Tables.Add(CreateTableLoginInfo());
            }
            return ds;
        }
        void initConfigFormDataset(DataSet ds)
        {
            // Tables are taken by position: the first is the key/value table and the second the
            // account table.
            mydir.Clear();
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                // Rows with an empty key or an empty value are skipped, so an option saved as ""
                // is gone after reload and its getter returns the default again.
                if (AP.STR(r["key"]) != "" && AP.STR(r["value"]) != "")
                {
                    mydir.Add(AP.STR(r["key"]), AP.STR(r["value"]));
                }
            }
            list.Clear();
            foreach(DataRow dr in ds.Tables[1].Rows)
            {
                // Rows without an index are skipped. A row whose fields fail to convert is dropped
                // by the inner catch, while the remaining rows still load.
                if (AP.STR(dr["index"]) != "")
                {
                    try
                    {
                        PageParmeter pp = new PageParmeter(AP.INT(dr["index"]), AP.STR(dr["address"]), AP.STR(dr["passport"]), Unprotect(AP.STR(dr["password"])), AP.BIT(dr["autoLogin"]), AP.BIT(dr["isProcess"]));
                        // If the account table has no gametype column, every entry gets
                        // gameType.rxsg; otherwise the stored integer is cast back to gameType.
                        if (!ds.Tables[1].Columns.Contains("gametype")) { pp.gt = gameType.rxsg; }
                        else { pp.gt = (gameType)AP.INT(dr["gametype"]); }
                        list.Add(pp);
                    }
                    catch
                    {
                    }
                }
            }
        }
        DataSet CreateDatasetFromConfig()
        {
            DataSet ds = new DataSet();
            DataTable dt = CreateTableDIR();

            // Rows follow the dictionary's enumeration order, which does not matter on reload
            // because keys are looked up by name.
            foreach (KeyValuePair<string, string> kp in mydir)
            {
                DataRow dr = dt.NewRow();
                dr["key"] = kp.Key;
                dr["value"] = kp.Value;
                dt.Rows.Add(dr);
            }
            ds.Tables.Add(dt);

            // Added second so that its position matches the Tables[1] read in
            // initConfigFormDataset.
            dt = CreateTableLoginInfo();
            foreach (PageParmeter pp in list)
            {
                DataRow dr = dt.NewRow();
                dr["index"] = pp.index;
                dr["address"] = pp.address;
                dr["passport"] = pp.passport;
                dr["password"] = Protect(pp.password);
                dr["autoLogin"] = pp.autoLogin;
                // Cast to int to fit the int column; it is read back with a cast to gameType.
                dr["gametype"] = (int)pp.gt;
                dr["isProcess"] = pp.isProcess;
                dt.Rows.Add(dr);
            }
            ds.Tables.Add(dt);

            return ds;
        }

        /// <summary>
        /// Passwords go to the file sealed for the current user (DPAPI), as base64.
        /// </summary>
        static string Protect(string text)
        {
            return Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(text ?? ""), null, System.Security.Cryptography.DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Opens a password that Protect sealed; a file written before passwords were sealed holds
        /// them as typed, and such a value is taken as it stands.
        /// </summary>
        static string Unprotect(string text)
        {
            try
            {
                return System.Text.Encoding.UTF8.GetString(System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(text), null, System.Security.Cryptography.DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return text;
            }
        }

        void SaveDatasetToFile(DataSet ds)
        {
            string strFilename = System.IO.Path.Combine(AP.configpath, "config.ini");
            // Writes the two-table DataSet as XML through ClassXml to the same file that
            // loadDataSetformFile reads.
            DraneTro.Command.ClassXml.DataSetSaveToXml(ds, strFilename);
        }
        #endregion
        internal partial class PageParmeter
        {
            public int index;
            public string address;
            public string passport;
            public string password;
            public bool autoLogin;
            public gameType gt;
            public bool isProcess;
            /// <summary>
            /// Passes 0 as the seventh argument to the class's seven-parameter constructor. During
            /// loading, gt is then set explicitly from the row.
            /// </summary>
            public PageParmeter(int vindex, String addr, String pp, String pw, bool isauto, bool ispor)
                : this(vindex, addr, pp, pw, isauto, ispor, 0)
            {

            }

            public PageParmeter(int vindex, String addr, String pp, String pw, bool isauto, bool ispor, gameType vgt)
            {
                index = vindex;
                address = addr;
                passport = pp;
                password = pw;
                autoLogin = isauto;
                isProcess = ispor;
                gt = vgt;
            }
        }
    }
}
