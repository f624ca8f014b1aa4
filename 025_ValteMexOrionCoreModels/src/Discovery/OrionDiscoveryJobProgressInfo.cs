namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using ValteMex.Orion.Core.Models.Enums;

    /// <summary>
    /// Enclosing some information about discovery job
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrionDiscoveryJobProgressInfo", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class OrionDiscoveryJobProgressInfo
    {
        /// <summary>
        /// Relative weights of the three phases in the progress units. Detection 3, inventory 6 and
        /// processing 1 add up to the factor of 10 in TotalPrimary.
        /// </summary>
        [DataMember]
        private readonly int detectionLength = 3;

        [DataMember]
        private readonly int inventoryLength = 6;

        [DataMember]
        private readonly int processingLength = 1;

        /// <summary>
        /// Serialized, so counts recorded before transfer stay with the object; the property
        /// creates the dictionary lazily when it is null.
        /// </summary>
        [DataMember]
        private Dictionary<string, int> discoveredNetObjects;
        
        /// <summary>
        /// Snapshot of this job's own progress, taken the first time a merge or count update
        /// happens. The public properties then hold the totals over this snapshot and every
        /// partial.
        /// </summary>
        private OrionDiscoveryJobProgressInfo originalInfo;

        /// <summary>
        /// Progress reported by other jobs, keyed by JobId; a later report from the same job
        /// replaces the earlier one instead of being added to it.
        /// </summary>
        private Dictionary<Guid, OrionDiscoveryJobProgressInfo> partialInfos;

        /// <summary>
        /// Initializes a new instance of the OrionDiscoveryJobProgressInfo class.
        /// </summary>
        public OrionDiscoveryJobProgressInfo()
        {
            this.Starting = false;
            this.Status = new DiscoveryComplexStatus(DiscoveryStatus.Unknown, string.Empty);
            this.ProfileID = null;
            this.TotalElementCount = 0;
            this.ProcessedElementCount = 0;
            this.ProcessingElementCount = 0;
            this.EndPointName = string.Empty;
        }

        /// <summary>
        /// Gets or sets the job id
        /// </summary>
        public Guid JobId { get; set; }
        
        /// <summary>
        /// Gets or sets the profile id
        /// </summary>
        [DataMember]
        public int? ProfileID { get; set; }

        /// <summary>
        /// Gets or sets the status
        /// </summary>
        [DataMember]
        public DiscoveryComplexStatus Status { get; set; }

        /// <summary>
        /// Gets or sets total hop count
        /// </summary>
        [DataMember]
        public int TotalHopCount { get; set; }

        /// <summary>
        /// Gets or sets the hop number
        /// </summary>
        [DataMember]
        public int HopNumber { get; set; }

        /// <summary>
        /// Gets the total number of primary operation units
        /// </summary>
        public int TotalPrimary
        {
            get
            {
                // Each hop scans every element once across all three phases, at 10 units per
                // element. For example 2 hops and 5 elements give (2 + 1) * 5 * 10 = 150.
                return ((this.TotalHopCount + 1) * this.TotalElementCount) * 10;
            }
        }

        /// <summary>
        /// Gets the current number of primary operation units
        /// </summary>
        public int Primary
        {
            get
            {
                int result = 0;

                switch (this.Status.Phase)
                {
                    case DiscoveryPhase.Detection:
                        // Detection counts only the elements processed so far in this phase.
                        result = Convert.ToInt32(this.ProcessedElementCount * this.detectionLength);
                        break;
                    case DiscoveryPhase.Inventory:
                        // Inventory adds the completed detection units for all elements; for
                        // example 5 elements with 2 processed give 2 * 6 + 5 * 3 = 27.
                        result = Convert.ToInt32((this.ProcessedElementCount * this.inventoryLength) + (this.TotalElementCount * this.detectionLength));
                        break;
                    case DiscoveryPhase.Processing:
                        // Processing adds the completed detection and inventory units, 9 per
                        // element, for all elements.
                        result = Convert.ToInt32((this.ProcessedElementCount * this.processingLength) + (this.TotalElementCount * (this.detectionLength + this.inventoryLength)));
                        break;
                }

                // Every earlier hop is counted at the full 10 units per element used by
                // TotalPrimary. An unknown phase adds nothing more.
                return result + (this.HopNumber * this.TotalElementCount * 10);
            }
        }

        /// <summary>
        /// Gets or sets the total element count
        /// </summary>
        [DataMember]
        public int TotalElementCount { get; set; }

        /// <summary>
        /// Gets or sets the processed element count
        /// </summary>
        [DataMember]
        public int ProcessedElementCount { get; set; }

        /// <summary>
        /// Gets or sets the processing element count.
        /// </summary>
        [DataMember]
        public int ProcessingElementCount { get; set; }

        // if whole discovery process has been canceled by user
        [DataMember]
        public bool CanceledByUser { get; set; }

        /// <summary>
        /// How many ICMP packets has been sent
        /// </summary>
        [DataMember]
        public int ICMPPacketsSent { get; set; }

        /// <summary>
        /// How many ICMP packets has been received
        /// </summary>
        [DataMember]
        public int ICMPPacketsReceived { get; set; }

        /// <summary>
        /// How many SNMP packets has been sent
        /// </summary>
        [DataMember]
        public int SNMPPacketsSent { get; set; }

        /// <summary>
        /// How many SNMP packets has been received
        /// </summary>
        [DataMember]
        public int SNMPPacketsReceived { get; set; }

        /// <summary>
        /// How many WMI packets has been sent
        /// </summary>
        [DataMember]
        public int WMIPacketsSent { get; set; }

        /// <summary>
        /// How many WMI packets has been received
        /// </summary>
        [DataMember]
        public int WMIPacketsReceived { get; set; }

        /// <summary>
        /// Gets or sets if discovery process is starting
        /// </summary>
        [DataMember]
        public bool Starting { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether discovery process is auto import
        /// </summary>
        [DataMember]
        public bool IsAutoImport { get; set; }

        /// <summary>
        /// Get Dictionary of discovered objects. Relevant only for finished discoveries
        /// </summary>
        public Dictionary<string, int> DiscoveredNetObjects
        {
            get
            {
                if (this.discoveredNetObjects == null)
                {
                    this.discoveredNetObjects = new Dictionary<string, int>();
                }

                return this.discoveredNetObjects;
            }
        }

        /// <summary>
        /// Gets or sets the endpoint's name
        /// </summary>
        [DataMember]
        public string EndPointName { get; set; }

        [DataMember]
        public DiscoveryImportProgressInfo ImportProgress { get; set; }

        public void IncreaseDiscoveredObjectsCount(string objectName, int increaseCount)
        {
            // The name becomes a dictionary key, so null or empty names are refused here rather
            // than at the point of use.
            if (string.IsNullOrEmpty(objectName))
            {
                throw new InvalidOperationException("Unable to update count for null empty net object");
            }

            this.EnsureInitialized();

            // Counts are always written to the snapshot; UpdateValues then rebuilds the dictionary
            // this object exposes, so writing to it directly would be overwritten.
            if (this.originalInfo.DiscoveredNetObjects.ContainsKey(objectName))
            {
                this.originalInfo.DiscoveredNetObjects[objectName] += increaseCount;
            }
            else
            {
                this.originalInfo.DiscoveredNetObjects[objectName] = increaseCount;
            }

            this.UpdateValues();
        }

        public void MergeWithNewProgress(OrionDiscoveryJobProgressInfo info)
        {
            this.EnsureInitialized();

            // A report from the original job replaces the snapshot, which also drops any counts
            // added through IncreaseDiscoveredObjectsCount.
            if (info.JobId == this.originalInfo.JobId)
            {
                this.originalInfo = info;
            }
            else
            {
                this.partialInfos[info.JobId] = info;
            }

            this.UpdateValues();
        }

        private void EnsureInitialized()
        {
            if (this.originalInfo == null)
            {
                // The shallow clone shares reference members such as the discovered objects
                // dictionary and ImportProgress with this instance. UpdateValues later replaces
                // this instance's dictionary with a new copy.
                this.originalInfo = (OrionDiscoveryJobProgressInfo)this.MemberwiseClone();
            }

            if (this.partialInfos == null)
            {
                this.partialInfos = new Dictionary<Guid, OrionDiscoveryJobProgressInfo>();
            }
        }

        private void UpdateValues()
        {
            this.ProfileID = this.originalInfo.ProfileID;
            this.Status = this.originalInfo.Status;
            // Must run after EnsureInitialized, which is when partialInfos is created;
            // GetEndpointName reads it.
            this.EndPointName = this.GetEndpointName();

            // Hop counts are summed across jobs as well, so Primary and TotalPrimary describe the
            // combined work of all engines.
            this.TotalHopCount = this.SumValues(x => x.TotalHopCount);
            this.HopNumber = this.SumValues(x => x.HopNumber);
            this.TotalElementCount = this.SumValues(x => x.TotalElementCount);
            this.ProcessedElementCount = this.SumValues(x => x.ProcessedElementCount);
            this.ProcessingElementCount = this.SumValues(x => x.ProcessingElementCount);
            this.ICMPPacketsSent = this.SumValues(x => x.ICMPPacketsSent);
            this.ICMPPacketsReceived = this.SumValues(x => x.ICMPPacketsReceived);
            this.SNMPPacketsSent = this.SumValues(x => x.SNMPPacketsSent);
            this.SNMPPacketsReceived = this.SumValues(x => x.SNMPPacketsReceived);
            this.WMIPacketsSent = this.SumValues(x => x.WMIPacketsSent);
            this.WMIPacketsReceived = this.SumValues(x => x.WMIPacketsReceived);
            // Status, profile, cancellation and the starting flag come only from the original job;
            // partial reports never change them.
            this.CanceledByUser = this.originalInfo.CanceledByUser;
            this.Starting = this.originalInfo.Starting;

            // A new dictionary each time, so totals from earlier merges are not counted again.
            this.discoveredNetObjects = new Dictionary<string, int>(this.originalInfo.DiscoveredNetObjects);

            var values = from x in this.partialInfos.Values
                         from z in x.DiscoveredNetObjects
                         select z;
            foreach (var item in values)
            {
                var c = 0;
                // A missing key leaves c at zero, so a name seen only in partial reports starts
                // from that report's value.
                this.discoveredNetObjects.TryGetValue(item.Key, out c);
                c += item.Value;
                this.discoveredNetObjects[item.Key] = c;
            }
        }

        private string GetEndpointName()
        {
            if (this.partialInfos.Values.Any())
            {
                // More than one endpoint is taking part, so no single name is shown.
                return "...";
            }

            return this.originalInfo.EndPointName;
        }

        private int SumValues(Func<OrionDiscoveryJobProgressInfo, int> valueGetter)
        {
            // Sum over an empty collection is zero, so before any partial report arrives this
            // returns the original value.
            return valueGetter(this.originalInfo) + this.partialInfos.Values.Sum(valueGetter);
        }
    }
}
