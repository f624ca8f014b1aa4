/*
 * Virtual machine action that moves a VM from a source host to a destination host, each known by
 * ID, name and managed object ID, with an optional storage destination. Its reverse swaps source
 * and destination, and equivalence compares every host field and the storage destination.
 */
using System;
using System.Runtime.Serialization;
using Resources = ValteMex.VIM.Strings.Resources;
using ValteMex.VIM.Common.Enums;

namespace ValteMex.VIM.Common.ManagementActions
{
	[Serializable]
	[DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "MigrationAction")]
	public class MigrationAction : VMAction
	{
		public MigrationAction(int virtualMachineId)
			: base(ManagementEnums.ActionName.PerformMigration, virtualMachineId)
		{
		}

		protected MigrationAction()
		{
		}

		[DataMember]
		public int HostID { get; set; }

		[DataMember]
		public int SourceHostID { get; set; }

		[DataMember]
		public string HostName { get; set; }

		[DataMember]
		public string SourceHostName { get; set; }

		[DataMember]
		public string HostManagedObjectId { get; set; }

		[DataMember]
		public string SourceHostManagedObjectId { get; set; }

		[DataMember]
		public string StorageDestination { get; set; }

		public override string Description => string.Format(Resources.VIMLIBCODE_TK0_45, VirtualMachineName, HostName);

		public override ManagementAction GetOppositeAction()
		{
			// The reverse moves the VM back: each destination field becomes the source and each
			// source field the destination. StorageDestination is not carried over, so it stays
			// null.
			return new MigrationAction(VirtualMachineId)
			{
				VirtualMachineName = VirtualMachineName,
				SourceHostID = HostID,
				SourceHostManagedObjectId = HostManagedObjectId,
				SourceHostName = HostName,
				HostID = SourceHostID,
				HostManagedObjectId = SourceHostManagedObjectId,
				HostName = SourceHostName
			};
		}

		public override bool Equivalent(Batching.Contract.IAction other)
		{
			var action = other as MigrationAction;
			// The base check already rejects a null or differently typed action, so the
			// null-conditional reads are only reached with a MigrationAction.
			return (base.Equivalent(other)
				&& HostID == action?.HostID
				&& SourceHostID == action?.SourceHostID
				&& string.Equals(HostName, action?.HostName)
				&& string.Equals(SourceHostName, action?.SourceHostName)
				&& string.Equals(HostManagedObjectId, action?.HostManagedObjectId)
				&& string.Equals(SourceHostManagedObjectId, action?.SourceHostManagedObjectId)
				&& string.Equals(StorageDestination, action?.StorageDestination));
		}
	}
}
