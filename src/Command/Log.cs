/*
 * Queues log messages from any thread and drains them in a polling worker loop, Work, which writes
 * each one to the first registered LogObject whose Name equals the message ID and whose level
 * filter accepts its type. Every Write overload ends in one Enqueue under a lock on the queue,
 * while Add, Remove, writing and CloseAll share a lock on the object list. The queue, the object
 * list and the state flag are static, so all Log instances share them, but each instance has its
 * own OnMessageed event. The worker closes every file and exits once state turns positive through
 * StopLog, CloseAll or Dispose, and StartLog sets it back to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel;

namespace DraneTro.Command
{
    /// <summary>
    /// 日志
    /// </summary>
    internal class Log : IDisposable
    {
        #region 事件

        /// <summary>
        /// Raised after each dequeued message is handled, whether or not a file received it, and
        /// run through ISynchronizeInvoke when the delegate's target supports it.
        /// </summary>
        public event LogMessageHandler OnMessageed;

        #endregion

        #region 运行时变量

        /// <summary> 消息队列 </summary>
        private static Queue<LogMessage> logMessages = new Queue<LogMessage>();
        /// <summary> 日志队列 </summary>
        private static List<LogObject> logObjects = new List<LogObject>();
        /// <summary> 日志进程状态 大于 0 将结束进程，小于 0 暂停</summary>
        private static int state = 0;

        #endregion

        #region 方法

        /// <summary> 日志线程, one for all instances </summary>
        private static Thread worker;

        /// <summary>
        /// Starts the worker that drains the queue, unless one is already running.
        /// </summary>
        public Log()
        {
            lock (logMessages)
            {
                if (worker != null && worker.IsAlive) return;
                worker = new Thread(Work);
                worker.IsBackground = true;
                worker.Start();
            }
        }

        #region 启动日志

        /// <summary>
        /// 启动日志
        /// </summary>
        public void StartLog()
        {
            // Zero lets the Work loop run; this starts no thread and reopens no files that
            // CloseAll has closed.
            state = 0;
        }

        /// <summary>
        /// 停止日志
        /// </summary>
        public void StopLog()
        {
            // Work sees the positive value on its next pass, closes every file and returns, so
            // messages still in the queue are not written.
            state = 1;
        }

        #endregion

        #region 日志操作

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="o">日志对象</param>
        public void Add(LogObject o)
        {
            // Names act as keys: an object whose Name is already registered is dropped without
            // notice, and its file is not opened.
            lock (logObjects)
            {
                LogObject lo = logObjects.Find(n => n.Name == o.Name);
                if (lo == null)
                {
                    logObjects.Add(o);
                    // If opening throws, the object stays in the list with no writer, and
                    // WriteLogMessage tries the open again on the next matching message.
                    o.FileOpen();
                }
            }
        }

        /// <summary>
        /// 移除日志
        /// </summary>
        /// <param name="logID">日志ID</param>
        public void Remove(string logID)
        {
            lock (logObjects)
            {
                for (int i = 0; i < logObjects.Count; i++)
                {
                    if (logID == logObjects[i].Name)
                    {
                        logObjects[i].FileClose();
                        // The i-- makes up for the shift after RemoveAt so the next element is not
                        // skipped; every entry with this name is closed and removed, and an
                        // unknown name does nothing.
                        logObjects.RemoveAt(i--);
                    }
                }
            }
        }

        /// <summary>
        /// 日志
        /// </summary>
        /// <param name="message">日志内容</param>
        public void Write(LogMessage message)
        {
            lock (logMessages)
            {
                // Only enqueues: files and subscribers are handled later by the worker loop, so
                // callers wait only for this lock, not for disk I/O.
                logMessages.Enqueue(message);
            }
        }

        /// <summary>
        /// 日志
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="text">内容</param>
        /// <param name="type">类型</param>
        public void Write(string id, string text, MessageType type)
        {
            Write(new LogMessage(id, text, type));
        }

        /// <summary>
        /// 指定时间的日志
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="now">时间</param>
        /// <param name="text">内容</param>
        /// <param name="type">类型</param>
        public void Write(string id,DateTime now, string text, MessageType type)
        {
            Write(new LogMessage(id, now, text, type));
        }

        /// <summary>
        /// 异常日志
        /// </summary>
        /// <param name="e">异常</param>
        /// <param name="id">ID</param>
        /// <param name="type">类型</param>
        public void Write(Exception e, string id, MessageType type)
        {
            // Only e.Message is kept; the stack trace and inner exceptions are not logged.
            Write(new LogMessage(id, e.Message, type));
        }
        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="text">内容</param>
        public void Write(string id, string text)
        {
            // Without a type, the message is logged as Error.
            Write(new LogMessage(id, text, MessageType.Error));
        }

        #endregion

        #region 事件触发

        private void OnMessageedInvoke(LogMessage lm)
        {
            // Target belongs to the delegate's last handler; when it is an ISynchronizeInvoke such
            // as a control, the whole delegate is run through Invoke, and the worker waits until
            // that thread has run it.
            if (OnMessageed.Target is ISynchronizeInvoke)
            {
                ISynchronizeInvoke g = OnMessageed.Target as ISynchronizeInvoke;
                g.Invoke(OnMessageed, new object[] { this, lm });
            }
            else
            {
                // Otherwise all handlers run directly on the worker thread.
                OnMessageed(this, lm);
            }
        }

        #endregion

        #region 线程操作

        /// <summary>
        /// 日志线程
        /// </summary>
        private void Work()
        {
            LogMessage message;
            // Stop is checked before pause, and pause before the queue, so a stop request wins
            // even while messages are waiting.
            while (true)
            {
                if (state > 0)     //状态大于 0 结束线程
                {
                    CloseAll();
                    return;
                }
                //挂起线程
                if (state < 0)
                {
                    // While paused, nothing is dequeued and messages keep building up.
                    Thread.Sleep(500);
                    continue;
                }
                //队列为空，线程休息
                if (logMessages.Count <= 0)
                {
                    // Idle polling every 100 ms limits how late a new message is picked up.
                    Thread.Sleep(100);
                    continue;
                }
                //存储消息
                lock (logMessages)
                {
                    // The count is read outside the lock, which relies on this loop being the only
                    // code here that dequeues.
                    message = logMessages.Dequeue();
                }
                // Null messages, which Write(LogMessage) accepts, are skipped.
                if (message == null)
                {
                    continue;
                }
                WriteLogMessage(message);
            }
        }

        #endregion

        #region 日志操作

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="message">日志内容</param>
        private void WriteLogMessage(LogMessage message)
        {
            try
            {
                lock (logObjects)
                {
                    // Only the first object whose Name equals the ID and whose base accepts the
                    // type is written to; if none matches, no file is written but subscribers are
                    // still notified.
                    LogObject lo = logObjects.Find(n => n.Name == message.ID && n.IsLoging(message.Type));
                    if (lo != null)
                    {
                        // A null writer means the file was closed or never opened, so it is opened
                        // again.
                        if (lo.writer == null)
                        {
                            lo.FileOpen();
                        }
                        else if (DateTime.Now >= lo.time)
                        {
                            // Once the clock reaches the rollover boundary that GetFileName stored
                            // in time, the file is closed and reopened, which picks a new dated
                            // name and the next boundary.
                            lo.FileClose();
                            lo.FileOpen();
                        }
                        // One entry is the time, type and content joined by " ： ", followed by a
                        // fixed trailer and the end of the line.
                        lo.writer.Write(message.Time); //时间
                        lo.writer.Write(" ： ");
                        lo.writer.Write(message.Type);  //类型
                        lo.writer.Write(" ： ");
                        lo.writer.Write(message.Content);  //内容
                        lo.writer.WriteLine(@"		<description/>	</message>");
                        // Flushing after each message puts entries on disk even if the process
                        // ends without CloseAll.
                        lo.writer.Flush();
                    }
                }
                // Subscribers are notified after the list lock is released.
                if (OnMessageed != null)
                {
                    OnMessageedInvoke(message);
                }
            }
            catch (Exception ex)
            {
                // Any failure, in file I/O or in a subscriber, is printed to the console and
                // swallowed so the loop keeps running; if writing failed, subscribers are not told
                // of that message.
                Console.WriteLine(ex.Message);
            }
        }

        #endregion

        #region 关闭

        /// <summary>
        /// 关闭所有日志
        /// </summary>
        public void CloseAll()
        {
            // Setting state first makes the worker exit on its next pass; Work also calls this on
            // exit, so the list is emptied and objects must be added again before logging resumes.
            state = 1;
            lock (logObjects)
            {
                foreach (LogObject i in logObjects)
                {
                    i.FileClose();
                }
                logObjects.Clear();
            }
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            state = 1;
            // Only flags the worker to stop; the files are closed by Work through CloseAll, not
            // here.
            GC.SuppressFinalize(this);
        }

        #endregion

        #endregion
    }
}
