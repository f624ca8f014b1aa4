/*
 * Summary metrics for one wizard session, with a list of its messages. Assigning SessionId also
 * restamps every message already in Messages, so the list should be assigned before the id.
 * Messages added later keep whatever SessionId they were given. GetCsv covers only the
 * session-level fields, never the messages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ValteMex.Orion.Common;

namespace ValteMex.ConfigurationWizard.Common
{
    public class CwMetrics
    {
        private Guid sessionId;
        
        public DateTime Started {get; set;}
        
        /// <summary>
        /// The setter stores the value first and returns early when Messages is null. Otherwise it
        /// overwrites SessionId on each CwMessage currently in the list.
        /// </summary>
        public Guid SessionId {
            get
            {
                return sessionId;
            }
            set
            {
                sessionId = value;
                
                if (Messages == null)
                {
                    return;
                }

                foreach (var message in Messages)
                {
                    message.SessionId = value;
                }
            }
        }

        public List<CwMessage> Messages { get; set; }
        
        public long ConfigurationDuration { get; set; }
        
        public string InstallationType { get; set; }
        
        public string EvalType { get; set; }
        
        public CwTerminationMode TerminationMode { get; set; }


        /// <summary>
        /// Returns a header line, a newline and one data line, with six names matching six escaped
        /// values. Started uses the round-trip "O" format. A null InstallationType or EvalType
        /// becomes an empty field. TerminationMode is written as its integer value.
        /// </summary>
        public string GetCsv()
        {
            var line = "SessionId,Started,Duration,InstallationType,EvalType,TerminationMode";
        
            return string.Format("{0}{1}{2},{3},{4},{5},{6},{7}",
                                 line,
                                 Environment.NewLine,
                                 Utils.EscapeCsvString(SessionId.ToString()),
                                 Utils.EscapeCsvString(Started.ToString("O", CultureInfo.InvariantCulture)),
                                 Utils.EscapeCsvString(ConfigurationDuration.ToString(CultureInfo.InvariantCulture)),
                                 Utils.EscapeCsvString((InstallationType ?? string.Empty).ToString(CultureInfo.InvariantCulture)),
                                 Utils.EscapeCsvString((EvalType ?? string.Empty).ToString(CultureInfo.InvariantCulture)),
                                 Utils.EscapeCsvString(((int)TerminationMode).ToString(CultureInfo.InvariantCulture)));
        }
    }
}
