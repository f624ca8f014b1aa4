// Stands in for System.Management.PropertyDataCollection of the framework's System.Management (WMI).
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// Implements only IEnumerable and has no public Add, Remove or CopyTo, unlike the framework's
    /// collection, which is an ICollection.
    /// </summary>
    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> properties;

        internal PropertyDataCollection(List<PropertyData> properties)
        {
            this.properties = properties;
        }

        public int Count
        {
            get { return properties.Count; }
        }

        public PropertyData this[string propertyName]
        {
            get
            {
                PropertyData property = Find(propertyName);
                if (property == null)
                {
                    throw new ManagementException(ManagementStatus.NotFound, "Not found ");
                }
                return property;
            }
        }

        internal PropertyData Find(string propertyName)
        {
            return properties.Find(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Sets a property, adding it when the object has none of that name (as method parameters are filled in).
        /// </summary>
        internal void Set(string propertyName, object value)
        {
            PropertyData property = Find(propertyName);
            if (property == null)
            {
                properties.Add(new PropertyData(propertyName, CimType.None, value is Array && !(value is string), value));
            }
            else
            {
                property.Value = value;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }
    }
}
