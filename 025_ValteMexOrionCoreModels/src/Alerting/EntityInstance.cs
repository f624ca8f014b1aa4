/*
 * Refers to one entity instance by URI, with an optional display name. The URI constructors reject
 * null or empty input with ArgumentNullException; the parameterless one leaves Uri null.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
    [DataContract]
    public class EntityInstance
    {
        [DataMember]
        public string Uri { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        public EntityInstance() { }

        public EntityInstance(string uri)
        {
            if (string.IsNullOrEmpty(uri))
                throw new ArgumentNullException("uri");

            Uri = uri;
        }

        public EntityInstance(string uri, string displayName)
        {
            if (string.IsNullOrEmpty(uri))
                throw new ArgumentNullException("uri");

            Uri = uri;
            DisplayName = displayName;
        }
    }
}
