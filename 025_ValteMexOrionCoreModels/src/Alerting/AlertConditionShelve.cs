/*
 * Holds one condition's settings as a data contract. Its two static helpers turn a sequence of
 * them into an XML string and back through SerializationHelper. Both use
 * List<AlertConditionShelve> as the serialized type, so the two directions match.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using ValteMex.Orion.Common;

    [DataContract]
    public sealed class AlertConditionShelve
    {
        [DataMember]
        public String ConditionTypeID { get; set; }

        [DataMember]
        public String ObjectType { get; set; }

        [DataMember]
        public String Configuration { get; set; }

        [DataMember]
        public ConditionConjunctionOperator ConjunctionOperator { get; set; }

        [DataMember]
        public TimeSpan? AndThenTimeInterval { get; set; }

        [DataMember]
        public int? NetObjectsMinCountThreshold { get; set; }
                               
        [DataMember]
        public bool IsInvertedMinCountThreshold { get; set; }
                               
        [DataMember]
        public TimeSpan? SustainTime { get; set; }

        [DataMember]
        public ConditionChainType ChainType { get; set; }

        public static IEnumerable<AlertConditionShelve> FromXmlStringEnumerable(string data)
        {
            // A null or empty string gives null, not an empty sequence, so callers must test the
            // result before enumerating.
            return String.IsNullOrEmpty(data) ? null : SerializationHelper.FromXmlString<List<AlertConditionShelve>>(data);
        }

        public static string ToXmlStringEnumerable(IEnumerable<AlertConditionShelve> data)
        {
            // ToList fixes the concrete type to the List that FromXmlStringEnumerable reads back;
            // null input gives null output.
            return data == null ? null : SerializationHelper.ToXmlString(data.ToList());
        }
    }
}
