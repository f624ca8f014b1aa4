/*
 * Data contract for one configured action. It holds the action's identity, display fields, a
 * name-keyed property list and time-period schedules, and has a copy method that duplicates the
 * property list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Schedules;

namespace ValteMex.Orion.Core.Models.Actions
{
    /// <summary>
    /// Class describing an to be implements by action plugin.
    /// </summary>
    [DataContract(Name = "ActionDefinition", Namespace = "http://schemas.vendor.example/2008/Orion")]
    [KnownType(typeof(TimePeriodSchedule))]
    public class ActionDefinition
    {
        /// <summary>
        /// Both collections start empty so callers can add to them without null checks.
        /// DataContractSerializer does not run constructors, so after deserialization either one is
        /// null if it was absent from the payload.
        /// </summary>
        public ActionDefinition()
        {
            Properties = new ActionProperties();
            TimePeriods = new List<TimePeriodSchedule>();
        }

        [DataMember]
        public int? ID { get; set; }

        [DataMember]
        public string ActionTypeID { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public string IconPath { get; set; }

        [DataMember]
        public bool IsShared { get; set; }

        [DataMember(Name = "ActionProperties")]
        public ActionProperties Properties { get; set; }

        [DataMember(Name = "TimePeriods")]
        public List<TimePeriodSchedule> TimePeriods { get; set; }

        [DataMember(Name = "TransitiveID")]
        public int? TransitiveID { get; set; }

        public override string ToString()
        {
            // Formats only the scalar identity and display fields; a null ID or string prints as
            // empty text, e.g. "ID: , ActionType: ...".
            return string.Format("ID: {0}, ActionType: {1}, Title: {2}, Description: {3}, Enabled: {4}, Order: {5} ",
                                 ID, ActionTypeID, Title, Description, Enabled, Order);
        }

        public ActionDefinition Clone()
        {
            // MemberwiseClone copies every field, so TimePeriods still refers to the original's
            // list. Only Properties is swapped for a per-item copy, so the clone's properties can
            // change without touching the source. Properties must be non-null here.
            var cloneActionDefinition = (ActionDefinition)MemberwiseClone();
            ActionProperties clonedActionProperties = Properties.Clone();
            cloneActionDefinition.Properties = clonedActionProperties;
            return cloneActionDefinition;
        }
    }
}
