/*
 * Holds one named log target: a base level for filtering, a rollover period, and a directory plus
 * head name from which dated file names are built. Log opens and closes the public writer through
 * FileOpen and FileClose, and compares the public time field with the clock to decide when to roll
 * over; GetFileName sets that field while FileOpen runs.
 */
using System;
using System.Text;
using System.IO;

namespace DraneTro.Command
{
    /// <summary>
    /// 日志对象
    /// </summary>
    internal partial class LogObject
    {
        #region 变量

        /// <summary>
        /// Key that Log matches against LogMessage.ID.
        /// </summary>
        private string _Name;

        /// <summary> 日志写流 </summary>
        public StreamWriter writer;
        /// <summary> 文件创建时间 </summary>
        public DateTime time;
        /// <summary> 日志类型 </summary>
        private LogType logtype;
        /// <summary> 日志文件头名 </summary>
        private string HeadName;
        /// <summary> 日志路径 </summary>
        private string path;
        /// <summary> 日志输出基准 </summary>
        private MessageType loglevel;

        #endregion

        #region 构造函数

        /// <summary>
        /// Uses an empty head name and Warning as the base level.
        /// </summary>
        public LogObject(string logpath, LogType t) : this(logpath, t, "", MessageType.Warning) { }
        /// <summary>
        /// Uses daily rollover and Warning as the base level.
        /// </summary>
        public LogObject(string logpath, string headname) : this(logpath, LogType.Daily, headname, MessageType.Warning) { }

        public LogObject(string logpath, LogType t, string headname, MessageType level)
        {
            _Name = headname;
            path = logpath;
            logtype = t;
            HeadName = headname;
            loglevel = level;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 日志名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 打开日志写流
        /// </summary>
        public void FileOpen()
        {
            // path is joined to the file name without a separator: ending in one it names the
            // folder, otherwise it also prefixes the file name. The file's folder is created.
            String str = path + GetFileName();
            if (!Directory.Exists(Path.GetDirectoryName(str)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(str));
            }
            // Appends to an existing file using the system's default ANSI code page; a writer that
            // is already open is not closed here, so callers close it first.
            writer = new StreamWriter(str, true, Encoding.Default);
        }

        /// <summary>
        /// 关闭日志写流
        /// </summary>
        public void FileClose()
        {
            // Returns at once when nothing is open, so repeated calls do nothing.
            if (writer == null) { return; }
            writer.Flush();
            writer.Close();
            writer.Dispose();
            // Null marks the object as closed, and WriteLogMessage reopens the file when it sees
            // this.
            writer = null;
        }

        /// <summary>
        /// 指定级别是否记录
        /// </summary>
        /// <param name="level">日志类型</param>
        /// <returns>记录</returns>
        public bool IsLoging(MessageType level)
        {
            // An Unkown base accepts only Unkown messages.
            if (loglevel == MessageType.Unkown) { return level == MessageType.Unkown; }
            // Otherwise a type passes when its numeric value is at most the base: with a base of
            // value 3, a type of value 2 passes and one of value 4 does not.
            return (int)loglevel >= (int)level;
        }

        /// <summary>
        /// 文件头名 + 日期 + 拓展名
        /// </summary>
        /// <returns>文件名</returns>
        private string GetFileName()
        {
            string str;
            DateTime now = DateTime.Now;
            switch (logtype)
            {
                case LogType.Daily:
                    // The boundary is the next midnight: a file opened at 14:30 on day D gets time
                    // set to 00:00 of day D+1.
                    time = new DateTime(now.Year, now.Month, now.Day);
                    time = time.AddDays(1);
                    str = "_yyyy_MM_dd";
                    break;
                case LogType.Weekly:
                    time = new DateTime(now.Year, now.Month, now.Day);
                    // Seven days from the opening day's midnight, not a calendar week; the file is
                    // named after the day it was opened.
                    time = time.AddDays(7);
                    str = "_yyyy_MM_dd";
                    break;
                case LogType.Monthly:
                    // The first day of the next month.
                    time = new DateTime(now.Year, now.Month, 1);
                    time = time.AddMonths(1);
                    str = "_yyyy_MM";
                    break;
                case LogType.Annually:
                    // The next 1 January.
                    time = new DateTime(now.Year, 1, 1);
                    time = time.AddYears(1);
                    str = "_yyyy";
                    break;
                default:
                    // Other types leave time unchanged.
                    str = "";
                    break;
            }
            // The pattern holds only format characters and underscores, so the name is the head
            // name, then year, month and day as the period needs, then ".log".
            return HeadName + now.ToString(str) + ".log";
        }

        #endregion
    }

    /// <summary>
    /// 日志文件的分割周期
    /// </summary>
    public enum LogType
    {
        Daily, Weekly, Monthly, Annually
    }
}
