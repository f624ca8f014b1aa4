// Stands in for System.Management.PropertyData of the framework's System.Management (WMI).
namespace System.Management
{
    /// <summary>
    /// Lacks the framework's Origin, IsLocal and Qualifiers.
    /// </summary>
    public class PropertyData
    {
        internal PropertyData(string name, CimType type, bool isArray, object value)
        {
            Name = name;
            Type = type;
            IsArray = isArray;
            Value = value;
        }

        public string Name { get; private set; }

        public CimType Type { get; private set; }

        public bool IsArray { get; private set; }

        public object Value { get; set; }
    }
}
