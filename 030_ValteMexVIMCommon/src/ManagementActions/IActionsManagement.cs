using System;
using System.Collections.Generic;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.ManagementActions
{
	/// <summary>
	/// Most methods return a job result rather than a final outcome.
	/// </summary>
	public interface IActionsManagement
	{
		/// <summary>
		/// Gets the virtualization platform.
		/// </summary>
		/// <exception>Throws <exception cref="VmMonitoringServiceException"/> when error in service occurs.</exception>
		/// <returns>VirtualizationPlatform.</returns>
		VirtualizationPlatform GetPlatform();

		/// <summary>
		/// Handle management actions.
		/// </summary>
		/// <param name="vmManagedObjectId">Managed object id.</param>
		/// <param name="action">Action name.</param>
		/// <exception cref="VmMonitoringServiceException">Throws when requested action is not supported or error in service occurs.</exception>
		/// <returns>Management action result.</returns>
		VmManagementActionJobResult RequestStateChangeMethod(string vmManagedObjectId, ManagementEnums.ActionName action);

		/// <summary>
		/// Create virtual system snapshot.
		/// </summary>
		/// <param name="vmManagedObjectId">Virtual machine managed object ID</param>
		/// <returns>Management action result.</returns>
		VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId);

		/// <summary>
		/// Create virtual system snapshot.
		/// </summary>
		/// <param name="vmManagedObjectId">Virtual machine managed object ID.</param>
		/// <param name="snapshotName">Name of snapshot.</param>
		/// <param name="description">Snapshot description.</param>
		/// <returns>Management action result.</returns>
		VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId, string snapshotName,
		                                                        string description);

		/// <summary>
		/// Create virtual system snapshot.
		/// </summary>
		/// <param name="vmManagedObjectId">Virtual machine managed object ID.</param>
		/// <param name="snapshotName">Name of snapshot.</param>
		/// <param name="description">Snapshot description.</param>
		/// <param name="memory">Indicates whether snapshot is performed with on, off or suspended VM</param>
		/// <param name="quiesce">Indicates whether / how file system is quiesced. Quiesce is a state where all pending IO operations are flushed and blocked.</param>
		/// <returns>Management action result.</returns>
		VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId, string snapshotName,
																string description, bool memory, bool quiesce);

		/// <summary>
		/// Get existing virtual system snapshots
		/// </summary>
		/// <param name="vmManagedObjectId">The virtual machine managed object ID for which to return existing snapshots</param>
		/// <returns>Management action result.</returns>
		VmManagementActionJobResult GetVirtualSystemSnapshots(string vmManagedObjectId);

		/// <summary>
		/// Remove latest snapshot for virtual machine.
		/// </summary>
		/// <param name="vmManagedObjectId">The virtual machine managed object ID for which to remove the latest snapshot.</param>
		/// <returns>Mangegement action result</returns>
		VmManagementActionJobResult RemoveLatestVirtualSystemSnapshot(string vmManagedObjectId);

		/// <summary>
		/// Remove specific snapshot for virtual machine
		/// </summary>
		/// <param name="vmManagedObjectId">Virtual machine managed object ID for which to remove the specified snapshot</param>
		/// <param name="snapshotId">Snapshot id to remove</param>
		/// <param name="deleteChildren">Wheter or not to delete snapshot child snapshots - if false, child snapshot are relinked to the parent</param>
		/// <returns>Management action result.</returns>
		VmManagementActionJobResult RemoveVirtualSystemSnapshot(string vmManagedObjectId, string snapshotId, bool deleteChildren);

		/// <summary>
		/// Handle management actions.
		/// </summary>
		/// <param name="vmManagedObjectId">Managed object id.</param>
		/// <param name="newResourceSettings">Dictionary with resource types and new values.</param>
		/// <exception cref="VmMonitoringServiceException">Throws when requested action is not supported or error in service occurs.</exception>
		/// <returns>Management action result.</returns>
		VmManagementActionJobResult RequestSettingsChangeMethod(string vmManagedObjectId, Dictionary<ManagementEnums.ResourceType, int> newResourceSettings);

		/// <summary>
		/// Deletes virtual machine
		/// </summary>
		/// <param name="vmManagedObjectId">Virtual machine managed object ID</param>
        /// <param name="onlyUnregister">Whether the virtual machine is only unregistered.</param>
        /// <param name="uuid">VM's BIOS UUID, used to identify VM on HyperV host even if it has been renamed</param>
		/// <returns>Management action result.</returns>
		VmManagementActionJobResult DeleteVM(string vmManagedObjectId, bool onlyUnregister, Guid uuid);

        /// <summary>
		/// Deletes virtual machine
		/// </summary>
		/// <param name="vmManagedObjectId">Virtual machine managed object ID</param>
        /// <param name="uuid">VM's BIOS UUID, used to identify VM on HyperV host even if it has been renamed</param>
		/// <returns>Management action result.</returns>
		VmManagementActionJobResult DeleteVM(string vmManagedObjectId, Guid uuid);

        /// <summary>
        /// Relocates virtual machine to the first suitable datastore or host
        /// </summary>
        /// <param name="vmManagedObjectId">Managed object ID of a virtual machine</param>
        /// <param name="action">Specifies a type of relocation</param>
        /// <returns>Management action result.</returns>
        VmManagementActionJobResult PerformRelocation(string vmManagedObjectId, StorageRelocationAction action);

        /// <summary>
        /// Migrates virtual machine.
        /// </summary>
        /// <param name="vmManagedObjectId">Managed object ID of a virtual machine</param>
        /// <param name="destHostManagedObjectId">Managed object ID of destination machine</param>
        /// <param name="storageDestination">Managed object ID of destination datastore</param>
        /// <returns>Management action result.</returns>
        VmManagementActionJobResult PerformMigration(string vmManagedObjectId, string destHostManagedObjectId, string storageDestination);

        /// <summary>
        /// Deletes file on datastore
        /// </summary>
        /// <param name="filename">File to delete.</param>
        /// <param name="datacenterMoid">Managed object ID of the datacenter.</param>
        /// <returns>Management action result.</returns>
        DsManagementActionJobResult DeleteDatastoreFile(string filename, string datacenterMoid);

	    /// <summary>
	    /// Cancel current job.
	    /// </summary>
	    void Cancel();
	}
}
