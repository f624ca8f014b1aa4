/*
 * Entity for Datacenter objects that adds configuration and overall status; ConvertValue parses
 * either one case-insensitively from text when it is not already a ManagedEntityStatus.
 */
using ValteMex.VIM.Contract;
using Vim25Api;

namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    [ClassName("Datacenter")]
    public class VMwDatacenter : VMwManagedEntity
    {
        [PropertyName("configStatus")]
        public ManagedEntityStatus ConfigStatus { get; set; }

        [PropertyName("overallStatus")]
        public ManagedEntityStatus OverallStatus { get; set; }
    }
}
