/*
 * Name/value pair with a shared flag, serialized under the Orion namespace. The three-argument
 * constructor chains to the two-argument one and then sets IsShared.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions
{
    [DataContract(Name = "ActionProperty", Namespace = "http://schemas.vendor.example/2008/Orion")]
    public class ActionProperty
    {
        public ActionProperty()
        {
        }

        public ActionProperty(string name, string value)
        {
            PropertyName = name;
            PropertyValue = value;
        }

        public ActionProperty(string name, string value, bool isShared) : this(name, value)
        {
            IsShared = isShared;
        }

        [DataMember]
        public string PropertyName { get; set; }

        [DataMember]
        public string PropertyValue { get; set; }

        [DataMember]
        public bool IsShared { get; set; }

        public override string ToString()
        {
            return string.Format("{0} : {1}", PropertyName, PropertyValue);
        }

        public ActionProperty Clone()
        {
            // Shallow copy; every member is a string or a bool, so the copy can be changed without
            // affecting the original.
            return (ActionProperty)MemberwiseClone();
        }
    }
}
