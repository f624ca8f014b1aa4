/*
 * Serializable description of an entity type: full and display names, object type and a
 * recommended flag.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
    [DataContract]
    public class Entity
    {
        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string ObjectType { get; set; }

        [DataMember]
        public bool Recommended { get; set; }
    }
}
