using System;
using System.IO;
using System.Runtime.CompilerServices;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.FW.APLogLib
{
    /// <summary>
    /// The program's log: one line a call in Log\ASM300AP_yyyyMMdd.log beside the program,
    /// and the operation sequence (who asked whom for what) in Log\Sequence_yyyyMMdd.log.
    /// </summary>
    public static class APLog
    {
        /// <summary>Levels, lowest first. The names stand as the callers spell them; equal values are the same level.</summary>
        public enum LogLevel
        {
            ALL = 0,
            VERBOSE = 1,
            TRACE = 2,
            Trace = TRACE,
            LOG_TRACE = TRACE,
            Detail = 3,
            DEBUG = 4,
            Debug = DEBUG,
            Debug8 = DEBUG,
            INFO = 5,
            Info = INFO,
            Information = INFO,
            INF2 = INFO,
            INF3 = INFO,
            Invariant = 6,
            WARN = 7,
            WARNING = WARN,
            Log_Warn = WARN,
            ERROR = 8,
            Error = ERROR,
            Err = ERROR,
            SystemError = 9,
        }

        /// <summary>Settings key of the lowest level written; without it every level is written.</summary>
        private const string LEVEL_KEY = "APLogLevel";

        /// <summary>The name written for each level (aliases share one).</summary>
        private static readonly string[] LEVEL_NAMES = { "ALL", "VERBOSE", "TRACE", "DETAIL", "DEBUG", "INFO", "INVARIANT", "WARN", "ERROR", "SYSTEMERROR" };

        private static readonly object _lock = new object();
        private static LogLevel? _threshold;

        private static readonly string LogFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        public static void Print(string category, LogLevel level, string message)
        {
            if (CheckWritableApLogLevel(level))
            {
                Write("ASM300AP", string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} [{1}] [{2}] {3}", DateTime.Now, LEVEL_NAMES[(int)level], category, message));
            }
        }

        /// <summary>As Print, with the calling member and line.</summary>
        public static void PrintEx(string category, LogLevel level, string message,
            [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
        {
            Print(category, level, string.Format("{0}({1}:{2}) {3}", member, Path.GetFileName(file), line, message));
        }

        /// <summary>As PrintEx; with toUserLog the message also goes to the operation sequence log, as RnoteOverUSER writes it.</summary>
        public static void PrintEx(string category, LogLevel level, string message, bool toUserLog,
            [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
        {
            PrintEx(category, level, message, member, file, line);
            if (toUserLog)
            {
                RnoteOverUSER(message);
            }
        }

        public static bool CheckWritableApLogLevel(LogLevel level)
        {
            return level >= Threshold;
        }

        public static void RnoteOverUSER(string message) { Sequence("rnote over USER : " + message); }

        public static void RnoteOverOPE(string message = null) { Sequence("rnote over OPE : " + message); }

        public static void RnoteOverLorvolinAPP(string message) { Sequence("rnote over APP : " + message); }

        public static void SeqArrowOpeToLiveIp(string message) { Sequence("OPE -> LiveIP : " + message); }

        public static void SeqArrowUserToOpe(string message) { Sequence("USER -> OPE : " + message); }

        public static void SeqArrowOpeToUser(string message) { Sequence("OPE -> USER : " + message); }

        private static LogLevel Threshold
        {
            get
            {
                if (_threshold == null)
                {
                    LogLevel threshold = LogLevel.ALL;
                    try
                    {
                        if (ConstantManager.Instance.CheckKey(LEVEL_KEY))
                        {
                            threshold = (LogLevel)ConstantManager.Instance.GetAsInt(LEVEL_KEY);
                        }
                    }
                    catch (Exception)
                    {
                        // no settings: write every level
                    }
                    _threshold = threshold;
                }
                return _threshold.Value;
            }
        }

        private static void Sequence(string text)
        {
            Write("Sequence", string.Format("{0:HH:mm:ss.fff} {1}", DateTime.Now, text));
        }

        private static void Write(string name, string line)
        {
            lock (_lock)
            {
                try
                {
                    Directory.CreateDirectory(LogFolder);
                    File.AppendAllText(Path.Combine(LogFolder, string.Format("{0}_{1:yyyyMMdd}.log", name, DateTime.Now)), line + Environment.NewLine);
                }
                catch (IOException)
                {
                    // a log that can't be written must not stop the program
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
