/*
 * One wizard message tagged with its session, id and type, which can be rendered as a single CSV
 * record.
 */
using System;
using System.Globalization;
using ValteMex.Orion.Common;

namespace ValteMex.ConfigurationWizard.Common
{
    public class CwMessage
    {
        public Guid SessionId { get; set; }
        public int MessageId { get; set; }
        public CwMessageType MessageType { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Writes four escaped fields with no header row. The type is written as its integer value.
        /// Message must not be null, because Trim is called on it.
        /// </summary>
        public string GetCsv()
        {
            return string.Format("{0},{1},{2},{3}",
                                 Utils.EscapeCsvString(SessionId.ToString()),
                                 Utils.EscapeCsvString(MessageId.ToString(CultureInfo.InvariantCulture)),
                                 Utils.EscapeCsvString(((int)MessageType).ToString()),
                                 Utils.EscapeCsvString(Message.Trim()));
        }
    }
}
