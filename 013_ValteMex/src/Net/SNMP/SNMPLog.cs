/*
 * Routes SNMP log messages to five named ValteMex.Logging logs, configured lazily from a file
 * beside the application on first use. A caller passes either a level name (Debug, Warn, Error,
 * Info, Verbose) or a log name. GetLogNameAndLevel sends a level name to the Main log at that
 * level and any other name to its own log at Debug level. GetTheLog then finds that log.
 * IsLogEnabled lets callers skip formatting when the target level is off, while LogMessage writes
 * and reports whether that level was on.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Net.SNMP
{
    internal static class SNMPLog
    {
        static bool configured = false;

        /// <summary>
        /// Writes the message under each name in turn and stops at the first whose log and level
        /// are enabled. For { "Verbose", "Recv" } the message goes to Main at Verbose, and if
        /// Main's Verbose level is off it is then written to the Recv log at Debug.
        /// </summary>
        public static void LogMessage(String[] LogNames, String Message)
        {
            for (int i = 0; i != LogNames.Length; i++)
            {
                if (LogMessage(LogNames[i], Message))
                    break;
            }
        }

        /// <summary>
        /// Keys compare case-insensitively, so the "request" and "manager" keys added in Configure
        /// still match lookups for "Request" or "Manager".
        /// </summary>
        static Dictionary<String, ValteMex.Logging.Log> Logs = new Dictionary<String, ValteMex.Logging.Log>(StringComparer.OrdinalIgnoreCase);

        static ValteMex.Logging.Log mainLog = new ValteMex.Logging.Log("Main");
        static ValteMex.Logging.Log TLVLog = new ValteMex.Logging.Log("TLV");
        static ValteMex.Logging.Log requestLog = new ValteMex.Logging.Log("Request");
        static ValteMex.Logging.Log managerLog = new ValteMex.Logging.Log("Manager");
        static ValteMex.Logging.Log recvLog = new ValteMex.Logging.Log("Recv");


        public static bool IsLogEnabled(String LogName)
        {
            // The flag is tested inside the lock on mainLog, so concurrent first callers cannot
            // both run Configure and add the same key twice.
            lock (mainLog)
            {
                if (!configured)
                    Configure();
            }

            String internalLogName;
            String level;

            GetLogNameAndLevel(LogName, out internalLogName, out level);

            // A name with no registered log, such as "SNMPSocket", gives null here, so the method
            // returns false.
            ValteMex.Logging.Log TheLog = GetTheLog(internalLogName);

            if (TheLog != null)
            {
                switch (level)
                {


                    case "Verbose":
                        if (TheLog.IsVerboseEnabled)
                            return true;
                        break;
                    case "Debug":
                        if (TheLog.IsDebugEnabled)
                            return true;
                        break;
                    case "Warn":
                        if (TheLog.IsWarnEnabled)
                            return true;
                        break;
                    case "Error":
                        if (TheLog.IsErrorEnabled)
                            return true;
                        break;
                    case "Info":
                        if (TheLog.IsInfoEnabled)
                            return true;
                        break;
                    default:
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Loads settings from ValteMex.Net.SNMP.Logging.cfg in the application base directory,
        /// then registers the logs; it must run only once because Dictionary.Add throws on a
        /// repeated key.
        /// </summary>
        private static void Configure()
        {
            String fileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ValteMex.Net.SNMP.Logging.cfg");

            ValteMex.Logging.Log.Configure(fileName);

            Logs.Add("Main", mainLog);

            Logs.Add("TLV", TLVLog);

            Logs.Add("request", requestLog);

            Logs.Add("manager", managerLog);
            
            Logs.Add("Recv", recvLog);

            configured = true;
        }

        /// <summary>
        /// This switch is case-sensitive, unlike the dictionary: "Warn" maps to Main at Warn level,
        /// while "warn" falls to the default and looks for a log named "warn" at Debug level.
        /// </summary>
        private static void GetLogNameAndLevel(String logName, out String internalLogName, out String level)
        {
            switch (logName)
            {
                case "Main":
                    internalLogName = "Main";
                    level = "Debug";
                    break;

                case "Debug":
                    internalLogName = "Main";
                    level = "Debug";
                    break;
                case "Warn":
                    internalLogName = "Main";
                    level = "Warn";
                    break;
                case "Error":
                    internalLogName = "Main";
                    level = "Error";
                    break;
                case "Info":
                    internalLogName = "Main";
                    level = "Info";
                    break;
                case "Verbose":
                    internalLogName = "Main";
                    level = "Verbose";
                    break;
                default:
                    internalLogName = logName;
                    level = "Debug";
                    break;
            }
        }

        private static ValteMex.Logging.Log GetTheLog(String internalLogName)
        {
            ValteMex.Logging.Log TheLog = null;
            Logs.TryGetValue(internalLogName, out TheLog);

            return TheLog;
        }

        /// <summary>
        /// For a known log and level this calls the write method first and only then returns
        /// whether that level is enabled, which lets the array overload stop at the first name that
        /// actually logged.
        /// </summary>
        public static bool LogMessage(String LogName, String Message)
        {
            lock (mainLog)
            {
                if (!configured)
                    Configure();
            }

            String internalLogName;
            String level;

            GetLogNameAndLevel(LogName, out internalLogName, out level);

            ValteMex.Logging.Log TheLog = GetTheLog(internalLogName);

            if (TheLog != null)
            {
                switch (level)
                {


                    case "Verbose":

                        TheLog.Verbose(Message);

                        if (TheLog.IsVerboseEnabled)
                            return true;
                        break;
                    case "Debug":
                        TheLog.Debug(Message);

                        if (TheLog.IsDebugEnabled)
                            return true;
                        break;
                    case "Warn":
                        TheLog.Warn(Message);

                        if (TheLog.IsWarnEnabled)
                            return true;
                        break;
                    case "Error":
                        TheLog.Error(Message);

                        if (TheLog.IsErrorEnabled)
                            return true;
                        break;
                    case "Info":
                        TheLog.Info(Message);

                        if (TheLog.IsInfoEnabled)
                            return true;
                        break;
                    default:
                        break;
                }
            }

            return false;

        }
    }
}
