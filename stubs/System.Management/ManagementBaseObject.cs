// Stands in for System.Management.ManagementBaseObject of the framework's System.Management (WMI).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace System.Management
{
    public class ManagementBaseObject : IDisposable
    {
        internal ManagementBaseObject(string className, List<PropertyData> properties)
        {
            ClassName = className;
            Properties = new PropertyDataCollection(properties);
        }

        internal string ClassName { get; private set; }

        public virtual PropertyDataCollection Properties { get; private set; }

        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set { Properties.Set(propertyName, value); }
        }

        public object GetPropertyValue(string propertyName)
        {
            return Properties[propertyName].Value;
        }

        internal void Load(List<PropertyData> properties)
        {
            Properties = new PropertyDataCollection(properties);
        }

        /// <summary>
        /// The object as an INSTANCE element of the CIM DTD, whatever the format asked for.
        /// </summary>
        public string GetText(TextFormat format)
        {
            XElement instance = new XElement("INSTANCE", new XAttribute("CLASSNAME", ClassName ?? string.Empty));
            foreach (PropertyData property in Properties)
            {
                IEnumerable<object> values = property.Value is Array && !(property.Value is string)
                    ? ((Array)property.Value).Cast<object>()
                    : new[] { property.Value };
                // TYPE is the CimType name in lower case, sint32 for SInt32, and null values are
                // dropped; reference properties also become PROPERTY, where the CIM DTD uses
                // PROPERTY.REFERENCE.
                instance.Add(new XElement(property.IsArray ? "PROPERTY.ARRAY" : "PROPERTY",
                    new XAttribute("NAME", property.Name),
                    new XAttribute("TYPE", property.Type.ToString().ToLowerInvariant()),
                    values.Where(v => v != null).Select(v => new XElement("VALUE", Convert.ToString(v, CultureInfo.InvariantCulture)))));
            }
            return instance.ToString(SaveOptions.DisableFormatting);
        }

        public virtual void Dispose()
        {
        }
    }
}
