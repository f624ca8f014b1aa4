using ValteMex.VIM.Contract;
using Vim25Api;

namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    /// <summary>
    /// What every entity of the VMware inventory has: its ID, name and parent.
    /// </summary>
    public abstract class VMwManagedEntity : IVMwManagedObject
    {
        public string ObjectID { get; set; }

        [PropertyName("name")]
        public string Name { get; set; }

        [PropertyName("parent")]
        public ManagedObjectReference Parent { get; set; }
    }
}
