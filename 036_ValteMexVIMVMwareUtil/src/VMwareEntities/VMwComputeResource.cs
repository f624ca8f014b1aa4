/*
 * Entity for ComputeResource objects, holding only the inherited ID, name and parent.
 */
using ValteMex.VIM.Contract;

namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    [ClassName("ComputeResource")]
    public class VMwComputeResource : VMwManagedEntity
    {
    }
}
