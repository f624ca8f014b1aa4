/*
 * A single name and value pair of strings.
 */
namespace ValteMex.Orion.Core.Models.Web
{
    public class ResourceSetting
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
