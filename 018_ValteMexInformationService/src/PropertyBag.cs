/*
 * Holds a serializable list of Property items that is capped at a size fixed at construction.
 * Callers fill it with Add and read items by position, by case-insensitive name, or by
 * enumeration. Only the list is a data member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.InformationService
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2007/08/informationservice/propertybag", Name = "propertyBag")]
    [KnownType(typeof(DBNull))]
    public class PropertyBag : IEnumerable<Property>
    {
        private readonly int maxCapacity;

        [DataMember(Name = "properties")]
        private readonly List<Property> _properties;

        public PropertyBag(int maxCapacity)
        {
            // Zero or negative capacity is rejected, and the value also presizes the list.
            if (maxCapacity <= 0)
                throw new ArgumentOutOfRangeException("maxCapacity");

            this.maxCapacity = maxCapacity;
            _properties = new List<Property>(maxCapacity);
        }

        public int Count
        {
            get { return (_properties.Count); }
        }

        public int Capacity
        {
            get { return (maxCapacity); }
        }

        public void Add(Property property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            // A Count equal to maxCapacity means the bag is full, so with capacity 3 and three
            // items the fourth Add throws.
            if (_properties.Count >= maxCapacity)
                throw new ArgumentException("Property bag already contains the maximum amount of properties.", "property");

            _properties.Add(property);
        }

        public Property this[int index]
        {
            get { return (_properties[index]); }
            set
            {
                // The setter only replaces existing slots, so an index equal to Count throws
                // rather than appending, which keeps the cap intact.
                if (index >= _properties.Count)
                    throw new ArgumentOutOfRangeException("index");

                _properties[index] = value;
            }
        }

        public Property this[string name]
        {
            // Returns the first match or null, and because Add accepts duplicate names, later
            // items with the same name are never found.
            get { return (_properties.Find(property => (string.Compare(property.Name, name, StringComparison.OrdinalIgnoreCase) == 0))); }
        }

        public IEnumerator<Property> GetEnumerator()
        {
            return (_properties.GetEnumerator());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (GetEnumerator());
        }
    }
}
