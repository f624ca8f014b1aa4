/*
 * Groups the enums used by virtual machine management requests: action names, snapshot deletion
 * modes, fault kinds, managed object types, resource kinds and how modifications or selections are
 * given. Most carry a DataContract name in one shared namespace so WCF can serialize them, and
 * ActionName and ResourceType also take localized display text from the VIM string resources.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Enums
{
	public class ManagementEnums
	{
		/// <summary>
		/// Action names - used on the service, plugin, and JS levels. Do not modify or it will break functionality.
		/// </summary>
		[Internationalization.LocalizedByResource(typeof(VIM.Strings.Resources), "ActionName")]
		[DataContract(Name = "ActionName", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
		public enum ActionName
		{
			/// <summary>
			/// Members take values from 0 upward in declaration order, so PowerOn is 0 and Clone is
			/// 20; inserting a member in the middle shifts the number of every later member.
			/// </summary>
			[EnumMember]
			PowerOn,
			[EnumMember]
			Resume,
			[EnumMember]
			PowerOff,
			[EnumMember]
			Suspend,
			[EnumMember]
			Pause,
			[EnumMember]
			Reboot,
			[EnumMember]
			TakeSnapshot,
			[EnumMember]
			DeleteSnapshots,
			[EnumMember]
			GetSnapshots,
			[EnumMember]
			ChangeSettings,
			[EnumMember]
			DeleteVM,
			[EnumMember]
			UnregisterVM,
			[EnumMember]
			PerformMigration,
			[EnumMember]
			PerformRelocation,
			[EnumMember]
			DeleteDatastoreFile,
			[EnumMember]
			Reset,
			[EnumMember]
			ShutdownGuestOS,
			[EnumMember]
			ShutdownOrPowerOff,
			[EnumMember]
			ShutdownOrPowerOn,
			[EnumMember]
			HostReboot,
			[EnumMember]
			Clone,
			/// <summary>
			/// These aliases share the value of the member they name (DeleteSnapshot equals
			/// DeleteSnapshots, 7) and have no EnumMember attribute of their own.
			/// </summary>
			DeleteSnapshot = DeleteSnapshots,
			RetrieveSnapshots = GetSnapshots,
			ShutdownGuest = ShutdownGuestOS,
		}

		[DataContract(Name = "DeleteSnapshotType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
		public enum DeleteSnapshotType
		{
			[EnumMember]
			Latest,
			[EnumMember]
			Specific
		}

		[DataContract(Name = "FaultType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
		public enum FaultType
		{
			[EnumMember]
			InvalidPowerState,
			[EnumMember]
			RuntimeFault,
			[EnumMember]
			RequestCanceled,
			[EnumMember]
			InvalidState,
			[EnumMember]
			Canceled,
			[EnumMember]
			Error
		}

		/// <summary>
		/// Types of objects the service can operate on.
		/// </summary>
		/// <remarks>
		/// This is essentially the same as VimApi.ManagedEntityType, but we don't want
		/// to propagate VimApi concepts to this interface to avoid WCF marshalling problems.
		/// </remarks>
		public enum ManagedObjectType
		{
			/// <summary>
			/// Unlike the other enums in this class, this one has no DataContract or EnumMember
			/// attributes.
			/// </summary>
			VirtualMachine,
			HostSystem,
			VirtualMachineSnapshot,
			Datastore,
			Datacenter,
			Task,
		}


		[DataContract(Name = "ResourceAllocationModificationType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
		public enum ResourceAllocationModificationType
		{
			[EnumMember]
			Increment,
			[EnumMember]
			Decrement,
			[EnumMember]
			Specific
		}

		[Internationalization.LocalizedByResource(typeof(VIM.Strings.Resources), "ResourceType")]
		[DataContract(Name = "ResourceType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
		public enum ResourceType
		{
			[EnumMember]
			Processor,
			[EnumMember]
			Memory,
			/// <summary>
			/// CpuCount and CPU equal Processor (0), and MemoryAmount and MEM equal Memory (1), so
			/// parsing any of these names yields the same value.
			/// </summary>
			CpuCount = Processor,
			CPU = Processor,
			MemoryAmount = Memory,
			MEM = Memory
		}

		[DataContract(Name = "SelectionType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
		public enum SelectionType
		{
			[EnumMember]
			Context,
			[EnumMember]
			Specific
		}
	}
}
