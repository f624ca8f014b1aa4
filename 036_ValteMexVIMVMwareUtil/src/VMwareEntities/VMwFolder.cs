/*
 * Entity for Folder objects, holding only the inherited ID, name and parent.
 */
using ValteMex.VIM.Contract;

namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    [ClassName("Folder")]
    public class VMwFolder : VMwManagedEntity
    {
    }
}
