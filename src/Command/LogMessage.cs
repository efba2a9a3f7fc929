/*
 * Carries one log entry: the ID that picks the LogObject by name, the entry's time, its text and
 * its MessageType, which Log uses to filter and write it.
 */
using System;

namespace DraneTro.Command
{
    /// <summary>
    /// 消息结构
    /// </summary>
    internal partial class LogMessage
    {
        #region 变量

        private string _id;
        private DateTime _time;
        private string _content;
        private MessageType _type;

        #endregion

        #region 属性

        /// <summary>
        /// 标识
        /// </summary>
        public string ID
        {
            // Has no setter, so the ID is fixed when the message is constructed.
            get { return _id; }
        }

        /// <summary>
        /// 日志时间
        /// </summary>
        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// 日志内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// 日志类型
        /// </summary>
        public MessageType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// Chains with an empty ID, empty content and the type Unkown.
        /// </summary>
        public LogMessage() : this("", "", MessageType.Unkown) { }

        /// <summary>
        /// A message stamped with the current time.
        /// </summary>
        public LogMessage(string id, string content, MessageType type) : this(id, DateTime.Now, content, type) { }

        public LogMessage(string id, DateTime time, string content, MessageType type)
        {
            _id = id;
            _time = time;
            _content = content;
            _type = type;
        }

        #endregion

        #region 方法

        /// <summary>
        /// 重载采用的文本 实现日志文件的输出
        /// </summary>
        /// <returns>时间 ： 日志</returns>
        public override string ToString()
        {
            // Joins time and content with " ： " and ends with one more separator; WriteLogMessage
            // writes the fields itself and does not call this.
            return _time.ToString() + " ： " + _content + " ： ";
        }

        #endregion
    }

    /// <summary>
    /// 消息类型: a log at one level takes every type whose value is at most that level's.
    /// </summary>
    public enum MessageType
    {
        Unkown, Error, Warning, Success, Info, Common, Calculation
    }

    delegate void LogMessageHandler(object sender, LogMessage lm);
}
