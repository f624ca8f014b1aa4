/*
 * Mirrors each message into two sinks, a ValteMex text log and a Windows event log named
 * ValteMex.Net, under a configurable event source. The event log is opened lazily: every
 * WriteEntry overload calls EventLogReady, which opens it on first use, and changing EventSource
 * reopens it at once under the new name. All callers share one static EventLog instance and one
 * source name.
 */
using System;

namespace ValteMex.Common.Diagnostics
{
    public static class EventLogging
    {
        private const string SW_EVENT_LOG_NAME = @"ValteMex.Net";
        /// <summary>
        /// Default source name, used on the first write unless EventSource or SetEventSourceName is
        /// called earlier.
        /// </summary>
        private static string mEventSource="SWService";
        private static readonly ValteMex.Logging.Log mLog = new ValteMex.Logging.Log();
        /// <summary>
        /// Stays null until OpenEventLog succeeds, and is then shared by every WriteEntry overload.
        /// </summary>
        private static System.Diagnostics.EventLog mSWEventLog;
        public static string EventSource
        {
            get { return mEventSource; }
            set
            {
                // An empty name is ignored, so the current source and open log are kept.
                if(value.Length>0)
                {
                    // Only a different name reopens the log, so setting the same name again does
                    // not create a new EventLog.
                    if (mEventSource == null || !mEventSource.Equals(value))
                    {
                        mEventSource = value;
                        OpenEventLog();
                    }
                }
            }
        }
        private static string EventLogName
        {
            get { return SW_EVENT_LOG_NAME; }
        }

        /// <summary>
        /// Each overload writes to the text log first and then to the event log; if EventLogReady
        /// returns false, neither sink gets the message.
        /// </summary>
        public static void WriteEntry(string eventMessage)
        {
            if (EventLogReady())
            {
                Log(eventMessage, System.Diagnostics.EventLogEntryType.Information);
                mSWEventLog.WriteEntry(eventMessage, System.Diagnostics.EventLogEntryType.Information);
            }
        }

        public static void WriteEntry(string eventMessage, System.Diagnostics.EventLogEntryType logEntryType)
        {
            if (EventLogReady())
            {
                Log(eventMessage, logEntryType);
                mSWEventLog.WriteEntry(eventMessage, logEntryType);
            }
        }

        /// <summary>
        /// Maps the entry type to a log level: Error goes to Error, Information to Info and Warning
        /// to Warn; any other type, such as SuccessAudit or FailureAudit, falls through to Debug.
        /// </summary>
        private static void Log(string eventMessage, System.Diagnostics.EventLogEntryType logEntryType)
        {
            if (logEntryType == System.Diagnostics.EventLogEntryType.Error)
            {
                mLog.Error(eventMessage);
            }
            else if (logEntryType == System.Diagnostics.EventLogEntryType.Information)
            {
                mLog.Info(eventMessage);
            }
            else if (logEntryType == System.Diagnostics.EventLogEntryType.Warning)
            {
                mLog.Warn(eventMessage);
            }
            else
            {
                mLog.Debug(eventMessage);
            }
        }

        public static void WriteEntry(string eventMessage, System.Diagnostics.EventLogEntryType logEntryType, int eventId)
        {
            if (EventLogReady())
            {
                Log(eventMessage, logEntryType);
                mSWEventLog.WriteEntry(eventMessage, logEntryType, eventId);
            }
        }

        public static void WriteEntry(string eventMessage, System.Diagnostics.EventLogEntryType logEntryType, int eventId, short category)
        {
            if (EventLogReady())
            {
                Log(eventMessage, logEntryType);
                mSWEventLog.WriteEntry(eventMessage, logEntryType, eventId, category);
            }
        }

        public static void WriteEntry(string eventMessage, System.Diagnostics.EventLogEntryType logEntryType, int eventId, short category, byte[] rawData)
        {
            if (EventLogReady())
            {
                Log(eventMessage, logEntryType);
                mSWEventLog.WriteEntry(eventMessage, logEntryType, eventId, category, rawData);
            }
        }

        /// <summary>
        /// Fails only when OpenEventLog cannot open, which happens when the source name is null or
        /// empty.
        /// </summary>
        private static bool EventLogReady()
        {
            if (mSWEventLog != null) return true;

            return OpenEventLog();
        }

        /// <summary>
        /// Writes only to the text log at debug level, so it never touches or opens the event log.
        /// </summary>
        public static void WriteEventToDebugListeners(string eventMessage)
        {
            mLog.Debug(eventMessage);
        }
        
        /// <summary>
        /// For a source such as "SWService", registers it under ValteMex.Net when it does not yet
        /// exist and then binds a new EventLog to it; it returns false only for a null or empty
        /// source, leaving mSWEventLog unchanged.
        /// </summary>
        private static bool OpenEventLog()
        {
            if (mEventSource != null && mEventSource.Length > 0)
            {
                if(!System.Diagnostics.EventLog.SourceExists(mEventSource))
                {
                    System.Diagnostics.EventLog.CreateEventSource(mEventSource,EventLogName);
                }
                mSWEventLog = new System.Diagnostics.EventLog();
                mSWEventLog.Source = mEventSource;
                return true;
            }
            return false;
        }

        public static void SetEventSourceName(string eventSourceName)
        {
            EventSource = eventSourceName;
        }
    }
}
