/*
 * Exposes the jobSchedulerSettings configuration section. GetSection returns the section from the
 * application configuration, or a shared instance that reports only the declared defaults when
 * there is none. RefreshDefault replaces that shared instance with a new one. Each property reads
 * its stored value through the indexer and casts it to the property's type.
 */
using System;
using System.Configuration;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.Engine;
using System.ServiceModel;

namespace ValteMex.JobEngine.Scheduling
{
    internal sealed class JobSchedulerSettings : ConfigurationSection
    {
        /// <summary>
        /// Returned when the configuration has no jobSchedulerSettings section; a new instance
        /// reports each property's DefaultValue.
        /// </summary>
        private static JobSchedulerSettings defaultSettings = new JobSchedulerSettings();

        internal static void RefreshDefault()
        {
            defaultSettings = new JobSchedulerSettings();
        }
        
        public static JobSchedulerSettings GetSection()
        {
            JobSchedulerSettings settings = (JobSchedulerSettings)ConfigurationManager.GetSection("jobSchedulerSettings");
            if (settings != null) return settings;
            return defaultSettings;
        }

        /// <summary>
        /// String defaults such as 60 are converted by the configuration system to the property's
        /// type, here int.
        /// </summary>
        [ConfigurationProperty("oldResultsThreshold", DefaultValue = "60", IsRequired = false)]
        public int OldResultsThreshold
        {
            get { return (int)this["oldResultsThreshold"]; }
        }

        [ConfigurationProperty("journalingEnabled", DefaultValue = false, IsRequired = false)]
        public bool JournalingEnabled
        {
            get { return (bool)this["journalingEnabled"]; }
        }

        /// <summary>
        /// The value is parsed as a TimeSpan in hours:minutes:seconds form, so the default is one
        /// hour.
        /// </summary>
        [ConfigurationProperty("journalEntryRetention", DefaultValue = "01:00:00", IsRequired = false)]
        public TimeSpan JournalEntryRetention
        {
            get { return (TimeSpan)this["journalEntryRetention"]; }
        }

        [ConfigurationProperty("certificateBasedProtection", DefaultValue = true, IsRequired = false)]
        public bool CertificateBasedProtection
        {
            get { return (bool)this["certificateBasedProtection"]; }
        }

        [ConfigurationProperty("certificateFindPattern", DefaultValue = "CN=ValteMex-Orion", IsRequired = false)]
        public string CertificateFindPattern
        {
            get { return (string)this["certificateFindPattern"]; }
        }

        /// <summary>
        /// This is a BasicMap collection: entries are written as nodeSource elements directly
        /// inside nodeSources, without add, remove or clear directives.
        /// </summary>
        [ConfigurationProperty("nodeSources", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(NodeSourceElementCollection),
            AddItemName = "nodeSource",            
            CollectionType = ConfigurationElementCollectionType.BasicMap)]
        public NodeSourceElementCollection NodeSources
        {
            get { return (NodeSourceElementCollection)this["nodeSources"]; }
        }

        [ConfigurationProperty("recurringJobInterleave", DefaultValue = "10", IsRequired = false)]
        public int RecurringJobInterleave
        {
            get { return (int)this["recurringJobInterleave"]; }
        }

        [ConfigurationProperty("resultDispatcherBytesThreshold", DefaultValue = "500000", IsRequired = false)]
        public int ResultDispatcherBytesThreshold
        {
            get { return (int)this["resultDispatcherBytesThreshold"]; }
        }

        [ConfigurationProperty("resultDispatcherThreadCount", DefaultValue = "2", IsRequired = false)]
        public int ResultDispatcherThreadCount
        {
            get { return (int)this["resultDispatcherThreadCount"]; }
        }

        /// <summary>
        /// Configuration files must use the key exactly as spelled here, jobExectuionCount, or the
        /// default of 100 applies.
        /// </summary>
        [ConfigurationProperty("jobExectuionCount", DefaultValue = "100", IsRequired = false)]
        public int JobExectuionCount
        {
            get { return (int)this["jobExectuionCount"]; }
        }

        /// <summary>
        /// The default, 00:15:00, is fifteen minutes.
        /// </summary>
        [ConfigurationProperty("deleteOldJobStatesInterval", DefaultValue = "00:15:00", IsRequired = false)]
        public TimeSpan DeleteOldJobStatesInterval
        {
            get { return (TimeSpan)this["deleteOldJobStatesInterval"]; }
        }

        /// <summary>
        /// This internal indexer passes through to the base indexer, so code in this assembly can
        /// read and set section values by key name.
        /// </summary>
        internal object this[string name]
        {
            get
            {
                return base[name];
            }
            set
            {
                base[name] = value;
            }
        }

    }
}
