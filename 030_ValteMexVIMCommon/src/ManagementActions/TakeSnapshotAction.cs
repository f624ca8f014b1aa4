/*
 * Virtual machine action that takes a named snapshot; its description uses the snapshot name and
 * the numeric VM ID. Equivalent is not overridden, so the snapshot name plays no part in
 * equivalence.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Enums;
using Resources = ValteMex.VIM.Strings.Resources;

namespace ValteMex.VIM.Common.ManagementActions
{
	[Serializable]
	[DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "TakeSnapshotAction")]
	public class TakeSnapshotAction : VMAction
	{
		public TakeSnapshotAction(int virtualMachineID) : base(ManagementEnums.ActionName.TakeSnapshot, virtualMachineID) { }

		protected TakeSnapshotAction() { }

		[DataMember]
		public string SnapshotName { get; set; }

		public override string Description
		{
			get { return string.Format(Resources.VIMLIBCODE_TK0_53, SnapshotName, VirtualMachineId); }
		}
	}
}
