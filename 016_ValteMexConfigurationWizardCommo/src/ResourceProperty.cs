/*
 * Name and value pair belonging to the resource with the given ResourceId.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public class ResourceProperty
    {
        public int ResourceId { get; set; }
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
    }
}
