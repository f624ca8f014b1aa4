/*
 * Discovery plugin settings carried by data contract serialization: credentials, IP ranges,
 * subnets, bulk addresses, agent addresses, Active Directory and WMI sources, WMI retry settings
 * and polling preference. The constructor fills defaults when an object is built in code. The
 * deserializer skips the constructor, so OnDeserializing seeds fallbacks before members are read,
 * and any member present in the payload then overwrites them. OnDeserialized runs last: it points
 * Active Directory and WMI entries at the matching credential objects in Credentials, then drops
 * unselected subnets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Common.Snmp;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Core.Models.Discovery
{
    [Serializable]
    [DataContract(Name = "CoreDiscoveryPluginConfiguration", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class CoreDiscoveryPluginConfiguration : DiscoveryPluginConfigurationBase, ICredentialStorage
    {
        [DataMember]
        public SortedList<int, int> SharedCredentials { get; set; }

        [DataMember]
        public SerializableCredentialList Credentials { get; set; }

        [DataMember]
        public List<IPAddressRange> AddressRange { get; set; }

        [DataMember]
        public List<Subnet> SubnetList { get; set; }

        [DataMember]
        public List<string> BulkList { get; set; }

        [DataMember]
        public TimeSpan WmiRetryInterval { get; set; }

        [DataMember]
        public int WmiRetries { get; set; }

        [DataMember]
        public bool DiscoverAgentNodes { get; set; }

        [DataMember]
        public List<string> AgentsAddresses { get; set; }

        /// <summary>
        /// Shared by the constructor and OnDeserializing, so new and deserialized objects start
        /// with the same retry count and 10-second interval.
        /// </summary>
        public static readonly int WmiRetriesDefaultValue = 1;

        public static readonly TimeSpan WmiRetryIntervalDefaultValue = TimeSpan.FromSeconds(10);


        /// <summary>
        /// IsRequired false lets payloads without this element load; the empty list from
        /// OnDeserializing then remains.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<ActiveDirectoryAccess> ActiveDirectoryList { get; set; }

        /// <summary>
        /// Unlike ActiveDirectoryList, this gets no fallback in OnDeserializing, so it stays null
        /// when absent from the payload.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<WMIAccess> WMICredentials { get; set; }

        [DataMember(IsRequired = false)]
        public List<VolumeType> AutoImportVolumeTypes { get; set; }

        [DataMember]
        public PreferredPollingMethod PreferredPollingMethod { get; set; }


        /// <summary>
        /// Has no DataMember, so data contract serialization does not carry it.
        /// </summary>
        [Obsolete("Use ConfigWorkflowHelper.VisitedPages.Visit(this) instead for marking pages as visited.")]
        public bool IsBack { get; set; }

        /// <summary>
        /// AutoImportVolumeTypes is left null and PreferredPollingMethod keeps its enum default
        /// here.
        /// </summary>
        public CoreDiscoveryPluginConfiguration()
        {

            this.SharedCredentials = new SortedList<int, int>();
            this.Credentials = new SerializableCredentialList();

            AddressRange = new List<IPAddressRange>();
            SubnetList = new List<Subnet>();
            ActiveDirectoryList = new List<ActiveDirectoryAccess>();
            WMICredentials = new List<WMIAccess>();
            BulkList = new List<string>();
            AgentsAddresses = new List<string>();
            WmiRetries = WmiRetriesDefaultValue;
            WmiRetryInterval = WmiRetryIntervalDefaultValue;
        }
        /// <summary>
        /// Returns only credentials that have an ID, as an array snapshot. For example, IDs 3, null
        /// and 7 give 3 and 7, and a null Credentials gives an empty sequence.
        /// </summary>
        public IEnumerable<int> GetCredentialList()
        {
            if (this.Credentials != null)
                return this.Credentials.Select(item => item.ID).Where(item => item.HasValue).Select(item => item.Value).ToArray();
            return Enumerable.Empty<int>();
        }
        /// <summary>
        /// The deserializer does not call the constructor, so the default values are set here.
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing()]
        public void OnDeserializing(StreamingContext context)
        {
            // Each of these values is only a fallback: if the payload contains the member, it
            // overwrites the value set here.
            WmiRetries = WmiRetriesDefaultValue;
            WmiRetryInterval = WmiRetryIntervalDefaultValue;
            AgentsAddresses = new List<string>();
            if (ActiveDirectoryList == null)
            {
                ActiveDirectoryList = new List<ActiveDirectoryAccess>();
            }

            if (Credentials == null)
            {
                Credentials = new SerializableCredentialList();
            }

            // Older payloads that lack PreferredPollingMethod therefore load as SNMP.
            PreferredPollingMethod = PreferredPollingMethod.SNMP;
        }

        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            if (this.Credentials != null)
            {
                // Groups the username/password credentials by name. Looking up a missing name
                // returns an empty group, so FirstOrDefault yields null, and with duplicate names
                // the first in list order wins.
                var creds = this.Credentials.OfType<UsernamePasswordCredential>().ToLookup(c => c.Name);

                if (ActiveDirectoryList != null)
                    ActiveDirectoryList.ForEach(
                        a =>
                        {
                            if (a.Credential != null)
                            {
                                var c = creds[a.Credential.Name].FirstOrDefault();
                                if (c != null)
                                {
                                    // Swaps the separately deserialized copy for the instance in
                                    // Credentials, so both refer to one object. When no name
                                    // matches, the copy is kept.
                                    a.Credential = c;
                                }
                            }
                        });

                if (WMICredentials != null)
                    WMICredentials.ForEach(
                        a =>
                        {
                            if (a.Credential != null)
                            {
                                var c = creds[a.Credential.Name].FirstOrDefault();
                                if (c != null)
                                {
                                    a.Credential = c;
                                }
                            }
                        });
            }

            // ToArray takes a snapshot first so that removing items does not break the
            // enumeration. After every load, only selected subnets remain.
            if (SubnetList != null)
                foreach (var item in SubnetList.Where(p => !p.Selected).ToArray())
                    SubnetList.Remove(item);
        }
    }
}
