/*
 * Data contract that bundles the criteria for an event query: node and net object identity, device
 * and event type, an optional date window, whether to include acknowledged events, a record cap,
 * limitation IDs, node name and site.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Events
{
    [DataContract()]
    public class GetEventsParameter
    {
        [DataMember()]
        public int NodeId { get; set; }

        [DataMember()]
        public int NetObjectId { get; set; }

        [DataMember()]
        public string NetObjectValue { get; set; }

        [DataMember()]
        public string NetObjectType { get; set; }

        [DataMember()]
        public string DeviceType { get; set; }

        [DataMember()]
        public int EventType { get; set; }

        /// <summary>
        /// Nullable, so either end of the date window can be left unset. Since EmitDefaultValue is
        /// not disabled, null is still written explicitly.
        /// </summary>
        [DataMember()]
        public DateTime? FromDate { set; get; }

        [DataMember()]
        public DateTime? ToDate { set; get; }

        [DataMember()]
        public bool IncludeAcknowledged { get; set; }

        [DataMember()]
        public int MaxRecords { get; set; }

        /// <summary>
        /// Not initialized by the class, so it stays null unless the caller or the payload supplies
        /// a list.
        /// </summary>
        [DataMember()]
        public List<int> LimitationIDs { get; set; }

        [DataMember()]
        public string NodeName { set; get; }

        [DataMember()]
        public string SiteId { get; set; }
    }
}
