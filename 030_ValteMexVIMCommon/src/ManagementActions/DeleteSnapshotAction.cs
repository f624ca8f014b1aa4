/*
 * Virtual machine action that deletes either the latest snapshot or one named snapshot, with a
 * flag for also removing its children. The description text depends on DeleteType, and equivalence
 * adds the name, the children flag and the delete type to the VM checks.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Enums;
using Resources = ValteMex.VIM.Strings.Resources;

namespace ValteMex.VIM.Common.ManagementActions
{
    [Serializable]
    [DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "DeleteSnapshotAction")]
    public class DeleteSnapshotAction : VMAction
    {
        [DataMember]
        public string SnapshotName { get; set; }

        [DataMember]
        public bool RemoveChildren { get; set; }

        [DataMember]
        public ManagementEnums.DeleteSnapshotType DeleteType { get; set; }



        protected DeleteSnapshotAction()
        {
        }

        public DeleteSnapshotAction(int virtualMachineID) : base(ManagementEnums.ActionName.DeleteSnapshots, virtualMachineID)
        {
        }

        public override string Description
        {
            get
            {
                // A Latest deletion describes itself by the numeric VirtualMachineId alone and
                // ignores SnapshotName. Every other delete type puts the snapshot name first and
                // the VM ID second.
                if (DeleteType == ManagementEnums.DeleteSnapshotType.Latest)
                    return string.Format(Resources.VIMLIBCODE_TK0_57, VirtualMachineId);
                return string.Format(Resources.VIMLIBCODE_TK0_52, SnapshotName, VirtualMachineId);
            }
        }

        public override bool Equivalent(Batching.Contract.IAction other)
        {
            var action = other as DeleteSnapshotAction;
            return (base.Equivalent(action)
                && action.SnapshotName == SnapshotName
                && action.RemoveChildren == RemoveChildren
                && action.DeleteType == DeleteType);
        }
    }
}
