/*
 * Models a user config file: a LogConfigs root holds repeated LogConfig elements without a
 * wrapper, each with a Product attribute and child elements for name, level and rolling limits.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LogAdjuster
{
    [XmlRootAttribute("LogConfigs")]
    public class UserLogConfigs
    {
        [XmlElement("LogConfig")]
        public List<UserLogConfig> Items { get; set; }

    }

    [Serializable()]
    public class UserLogConfig
    {
        [XmlAttributeAttribute()]
        public string Product { get; set; }

        public string LogName { get; set; } // file
        public string LogLevel { get; set; } // value

        /// <summary>
        /// These element names are lowercase, unlike LogName and LogLevel.
        /// </summary>
        [XmlElement("maxSizeRollBackups")]
        public string MaxSizeRollBackups { get; set; } // value

        [XmlElement("maximumFileSize")]
        public string MaximumFileSize { get; set; } // value

        private static readonly ValteMex.Logging.Log _log = new ValteMex.Logging.Log();
    }
}
