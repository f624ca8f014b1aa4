/*
 * Holds one name and value pair, serialized as a property element of a property bag.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.InformationService
{
    /// <summary>
    /// One named value of a property bag.
    /// </summary>
    [DataContract(Namespace = "http://schemas.valtemex.com/2007/08/informationservice/propertybag", Name = "property")]
    [KnownType(typeof(DBNull))]
    public class Property
    {
        public Property(string name, object value)
        {
            Name = name;
            Value = value;
        }

        [DataMember(Name = "name", Order = 1)]
        public string Name { get; private set; }

        /// <summary>
        /// Value is typed object; DBNull is declared as a known type so a database null can be
        /// serialized here.
        /// </summary>
        [DataMember(Name = "value", Order = 2)]
        public object Value { get; private set; }
    }
}
