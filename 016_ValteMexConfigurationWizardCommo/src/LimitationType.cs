/*
 * Plain data holder describing one limitation type: its id, name, table and field, method, flags,
 * description and entity type. It has no behavior.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public class LimitationType
    {
        public int LimitationTypeId { get; set; }
        public string LimitationTypeName { get; set; }
        public string LimitationTypeTable { get; set; }
        public string LimitationTypeField { get; set; }
        public string Method { get; set; }
        public string System { get; set; }
        public string Advanced { get; set; }
        public string Description { get; set; }
        public bool IsSwisLimitation { get; set; }
        public bool IsGroupOfEntity { get; set; }
        public string EntityType { get; set; }
    }
}
