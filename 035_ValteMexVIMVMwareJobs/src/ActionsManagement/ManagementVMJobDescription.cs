/*
 * Adds the VM's name, managed object id and UUID that VM management jobs need.
 */
using System;

namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    [Serializable]
    public class ManagementVMJobDescription : ManagementJobDescriptionBase
    {
        public string VirtualMachineName { get; set; }
        public string VmManagedObjectId { get; set; }
        public Guid Uuid { get; set; }
    }
}
