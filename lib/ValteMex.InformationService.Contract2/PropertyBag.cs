using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.InformationService.Contract2
{
    /// <summary>
    /// Property names and values of one entity instance, as the information service hands them on.
    /// </summary>
    [Serializable]
    [CollectionDataContract(Namespace = "http://schemas.valtemex.com/2007/08/informationservice/propertybag", Name = "PropertyBag", ItemName = "Property", KeyName = "Name", ValueName = "Value")]
    [KnownType(typeof(DBNull))]
    [KnownType(typeof(PropertyBag))]
    public class PropertyBag : Dictionary<string, object>
    {
        public PropertyBag()
        {
        }

        public PropertyBag(IDictionary<string, object> dictionary)
            : base(dictionary)
        {
        }

        protected PropertyBag(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
