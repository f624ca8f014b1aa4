/*
 * Binds a configuration element with two required string attributes, targetNamespace and
 * informationServiceEndpoint, and an optional refreshFrequency that the configuration system
 * converts to a TimeSpan. Each property reads and writes the element's indexer under its own
 * attribute name.
 */
using System;
using System.Configuration;

namespace ValteMex.JobEngine.Configuration
{
    class NodeSourceElement : ConfigurationElement
    {
        [ConfigurationProperty("targetNamespace", IsRequired = true)]
        public string TargetNamespace
        {
            get { return (string)this["targetNamespace"]; }
            set { this["targetNamespace"] = value; }
        }

        [ConfigurationProperty("informationServiceEndpoint", IsRequired = true)]
        public string InformationServiceEndpoint
        {
            get { return (string)this["informationServiceEndpoint"]; }
            set { this["informationServiceEndpoint"] = value; }
        }

        /// <summary>
        /// When the attribute is absent, the default string "00:05:00" converts to five minutes.
        /// </summary>
        [ConfigurationProperty("refreshFrequency", DefaultValue = "00:05:00", IsRequired = false)]
        public TimeSpan RefreshFrequency
        {
            get { return (TimeSpan)this["refreshFrequency"]; }
            set { this["refreshFrequency"] = value; }
        }
    }
}
