/*
 * Records one resource change as a name, an optional previous value and a required new value,
 * serialized under a data contract. Equality and hashing compare all three fields, so two equal
 * changes compare equal and hash alike.
 */
using System;
using System.Runtime.Serialization;
using static ValteMex.VIM.Common.Enums.ManagementEnums;

namespace ValteMex.VIM.Common.ManagementActions
{
    [Serializable]
    [DataContract (Name = "ChangedProperty", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class ChangedProperty<TValue> where TValue : struct 
    {

        [DataMember]
        public ResourceType Name { get; set; }
        
        [DataMember]
        public TValue? OldValue { get; set; }
        
        [DataMember]
        public TValue NewValue { get; set; }



        public ChangedProperty() {}

        public ChangedProperty(ResourceType name, TValue? oldValue, TValue newValue)
        {
            Name = name;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ChangedProperty<TValue>;
            // Nullable.Compare treats two nulls as equal and a null as less than any value, so a
            // change with no old value never equals one that had an old value.
            return other != null && Name == other.Name && Nullable.Compare(OldValue, other.OldValue) == 0 && NewValue.Equals(other.NewValue);
        }

        public override int GetHashCode()
        {
            unchecked
			{
               int hash = Name.GetHashCode();
               // A null OldValue hashes as 0. Multiplying by 397 before each XOR mixes the fields,
               // so swapped values tend to hash differently, and unchecked lets any overflow wrap
               // instead of throwing.
               hash = (hash * 397) ^ OldValue.GetHashCode();
               hash = (hash * 397) ^ NewValue.GetHashCode();
			   return hash;
			}
          
        }
    }
}
