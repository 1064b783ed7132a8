/*
 * Fans each message out to every writer registered through AddWriter whose EnableLoggingLevel is
 * at or below the message's LogTypes value. The formatting overloads build the text with
 * string.Format and pass it to the plain Write, so filtering happens in one place. Instance
 * returns a shared object from SingletonWrapper.
 */
using System;
using System.Collections.Generic;

namespace SyleRen.Log
{
    public class Logger : ILogger
    {
        public Logger()
        {
            writerList = new List<ILogWriter>();
        }

        public void AddWriter(ILogWriter writer)
        {
            writerList.Add(writer);
        }

        public void Write(LogTypes logType, ushort logId, string str)
        {
            foreach (ILogWriter writer in writerList)
            {
                // This relies on LogTypes ordering: a writer set to EXCEPTION receives only
                // messages whose type is EXCEPTION or greater.
                if( writer.EnableLoggingLevel <= logType )
                {
                    writer.Write(logType, logId, str);
                }                
            }
        }

        public void Write(LogTypes logType, ushort logId, string format, object arg0)
        {
            string strText = string.Format(format, arg0);
            Write(logType, logId, strText);
        }

        public void Write(LogTypes logType, ushort logId, string format, params object[] args)
        {
            string strText = string.Format(format, args);
            Write(logType, logId, strText);
        }

        public void Write(LogTypes logType, ushort logId, IFormatProvider provider, string format, params object[] args)
        {
            string strText = string.Format(provider, format, args);
            Write(logType, logId, strText);
        }

        /// <summary>
        /// This overload has no access modifier, so it is private; outside callers that pass two
        /// arguments resolve to the params overload instead.
        /// </summary>
        void Write(LogTypes logType, ushort logId, string format, object arg0, object arg1)
        {
            string strText = string.Format(format, arg0, arg1);
            Write(logType, logId, strText);
        }

        public void Write(LogTypes logType, ushort logId, string format, object arg0, object arg1, object arg2)
        {
            string strText = string.Format(format, arg0, arg1, arg2);
            Write(logType, logId, strText);
        }

        public static Logger Instance
        {
            get
            {
                return SingletonWrapper<Logger>.Instance;
            }
        }

        List<ILogWriter> writerList;
    }
}
