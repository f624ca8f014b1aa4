/*
 * Runs virtual machine and datastore management actions against a VMware endpoint through the
 * Vim25 web service. Each public action passes a lambda to ExecuteActionOnConnection. That method
 * checks for cancellation, opens and logs into a new connection, runs the lambda on a result
 * preset to failed, turns any exception into a failure message, and disconnects in a finally
 * block. Most actions start a server-side task and hand its reference to
 * MonitorProgressAndUpdateResult. That method polls the task through RetrieveProperties, reports
 * progress, sends throttled cancels and writes the outcome into the result. Long actions record
 * the task id through UpdateActiveJob, so a resumed job (ResumedJobId) reattaches to that task
 * instead of starting a new one; a guest shutdown has no task and records a marker state instead.
 */
namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;

	using Orion.Core.Common;

	using ValteMex.Orion.Core.SharedCredentials.Credentials;

	using ValteMex.JobEngine;
	using ValteMex.VIM.Common;
	using ValteMex.VIM.Common.Enums;
	using ValteMex.VIM.Common.Extensions;
	using ValteMex.VIM.Common.Models;
	using ValteMex.VIM.Contract;
	using ValteMex.VIM.Strings;
	using ValteMex.VIM.VMware.Util.VMwareService;

	using Vim25Api;

	/// <summary>
	/// Holds the target address, credentials and timeout for one endpoint. Every public action
	/// opens and closes its own connection, so no connection is kept between calls.
	/// </summary>
	public class VMwareManagement : ActionsManagementBase
	{
		/// <summary>
		/// Built once in the constructor from URI and TargetIp; setting URI or TargetIp later does
		/// not change it.
		/// </summary>
		private readonly string _url;

		/// <summary>
		/// Managed object id of the host; it is used only as the host argument when powering a VM
		/// on.
		/// </summary>
		public string HostManagedObjectID { get; set; }

		public string TargetIp { get; set; }

		/// <summary>
		/// Gets or sets the URI Template where e.g. this vCenter API can be reached under.
		/// </summary>
		public string URI { get; set; }

		/// <summary>
		/// Passed to Connect and also set as the service Timeout after login.
		/// </summary>
		public int APITimeout { get; set; }

		public VMwareManagement(
			UsernamePasswordCredential credentials,
			string hostManagedObjectID,
			string targetIp,
			string uri,
			int timeout,
			string resumedJobId,
			IJobProgressService progressService)
		{
			Credentials = credentials;
			HostManagedObjectID = hostManagedObjectID;
			TargetIp = targetIp;
			URI = uri;
			_url = string.Format(URI, IPAddressHelper.ToStringIpForUri(TargetIp));
			APITimeout = timeout;
			ResumedJobId = resumedJobId;
			ProgressService = progressService;
		}

		public override VirtualizationPlatform GetPlatform()
		{
			return VirtualizationPlatform.VMwareEsx;
		}

		/// <summary>
		/// Validates the stored credentials, connects to _url and logs in; a connect or login
		/// failure is logged, and the connection is then disconnected and disposed.
		/// </summary>
		private VMwareVim25Connection EstablishConnection()
		{
			var credentials = ValteMex.Orion.Pollers.Framework.SettingsHelper.ValidateCredentials<UsernamePasswordCredential>(Credentials);
			var connection25 = new VMwareVim25Connection("ServiceInstance");
			try
			{
				connection25.Connect(APITimeout, _url);
				connection25.Login(credentials.Username, credentials.Password);
			}
			catch (Exception exc)
			{
				log.ErrorFormat("VMware management action error for node {0} - error while connecting to VMware device: {1}", TargetIp, exc);
				connection25.Disconnect();
				connection25.DisposeContent();
			}

			connection25.Service.Timeout = APITimeout;

			return connection25;
		}

		/// <summary>
		/// Builds a reference from an id and the enum value's name as the type, e.g.
		/// VirtualMachine; no server call is made here.
		/// </summary>
		private ManagedObjectReference CreateManagedObjectReference(string managedObjectId, ManagementEnums.ManagedObjectType type)
		{
			return new ManagedObjectReference
			{
				Value = managedObjectId,
				type = type.ToString(),
			};
		}

		/// <summary>
		/// Starts or resumes a power task for the VM and waits for it. When the task fails with
		/// InvalidPowerState, the VM's real power state is read, and the action counts as succeeded
		/// if the VM is already where the action would put it.
		/// </summary>
		public override ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult RequestStateChangeMethod(string vmManagedObjectId, ManagementEnums.ActionName action)
		{
			return ExecuteActionOnConnection<ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult>(
				(connection25, result) =>
				{
					var virtualMachineManagedObjectReference = CreateManagedObjectReference(vmManagedObjectId, ManagementEnums.ManagedObjectType.VirtualMachine);
					var hostManagedObjectReference = CreateManagedObjectReference(HostManagedObjectID, ManagementEnums.ManagedObjectType.HostSystem);
					ManagedObjectReference taskMoRef = null;

					// A resumed job starts no new task: ResumedJobId holds either the
					// guest-shutdown marker or the id of a task started before the pause.
					if (!string.IsNullOrEmpty(ResumedJobId))
					{
						//To support resuming guest shutdown we need to adjust this functionality which will wait for shutdown
						//If shutdown was successful - then vm will be gone and there is also no way we could get information about task as task belong to VM from previous step
						//If shutdown completed during poweroff - so the future we need to remain in current power state before pausing job
						if (ResumedJobId == GuestShutdownState)
						{
							//Verify whether we have completed shutdown
							if (MonitorGuestShutdown(connection25, virtualMachineManagedObjectReference))
							{
								return new ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult()
								{
									JobSucceed = true,
									FailureMessage = string.Empty
								};
							}

							// A cancel requested during the wait ends the action before the power off.
							if (CancelRequest)
							{
								result.IsCanceled = true;
								return result;
							}

							//Guest shutdown not completed and we are able to trigger poweroff
							taskMoRef = connection25.Service.PowerOffVM_Task(virtualMachineManagedObjectReference);
						}
						else
						{
							// Reattaches to the task whose id UpdateActiveJob stored on the
							// earlier run.
							taskMoRef = GetTaskReference(ResumedJobId);
						}
					}
					else
					{
						switch (action)
						{
							case ManagementEnums.ActionName.PowerOn:
							// ShutdownOrPowerOn is handled as a plain power-on.
							case ManagementEnums.ActionName.ShutdownOrPowerOn:
								{
									taskMoRef = connection25.Service.PowerOnVM_Task(virtualMachineManagedObjectReference, hostManagedObjectReference);
									break;
								}

							case ManagementEnums.ActionName.ShutdownOrPowerOff:
								{
									// A zero ShutdownMaxWait skips the guest shutdown and goes
									// straight to a hard power off. Otherwise, a guest shutdown
									// that ends within the wait finishes the action without any
									// task.
									if (ShutdownMaxWait != TimeSpan.Zero && ShutdownVM(connection25, virtualMachineManagedObjectReference))
									{
										return new ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult()
										{
											JobSucceed = true,
											FailureMessage = string.Empty
										};
									}

									// A cancel requested during the guest shutdown ends the action before
									// the power off.
									if (CancelRequest)
									{
										result.IsCanceled = true;
										return result;
									}

									// Reached when the guest shutdown failed, timed out or was
									// skipped.
									taskMoRef = connection25.Service.PowerOffVM_Task(virtualMachineManagedObjectReference);

									break;
								}

							case ManagementEnums.ActionName.Suspend:
								{
									taskMoRef = connection25.Service.SuspendVM_Task(virtualMachineManagedObjectReference);
									break;
								}

							case ManagementEnums.ActionName.Reset:
								{
									taskMoRef = connection25.Service.ResetVM_Task(virtualMachineManagedObjectReference);
									break;
								}
						}

						// Stores the task id so a paused job can resume on it; resumed jobs skip
						// this because their id is already stored.
						if (taskMoRef != null)
						{
							UpdateActiveJob(taskMoRef.Value);
						}
					}

					MonitorProgressAndUpdateResult(taskMoRef, connection25, result);
					// Example: PowerOn on a VM that is already on fails with InvalidPowerState.
					// Reading powerState as poweredOn then sets JobSucceed to true, while Fault
					// and FailureMessage stay as the task left them.
					if (!result.JobSucceed && result.Fault == ManagementEnums.FaultType.InvalidState)
					{
						var powerState = RetrieveProperties(connection25, virtualMachineManagedObjectReference, new[] { "runtime.powerState" });
						if (powerState != null && powerState.Length == 1)
						{
							// The raw power-state string is parsed into the shared state enum, and
							// that state is also returned to the caller.
							result.CurrentState = new VirtualMachineState(powerState[0].val.ToString()).StateType;

							// ShutdownOrPowerOn and Reset are not in this list, so their
							// InvalidState failures stay failures.
							if ((action == ManagementEnums.ActionName.PowerOn && result.CurrentState == VirtualMachineStateType.PoweredOn) ||
							(action == ManagementEnums.ActionName.ShutdownOrPowerOff && result.CurrentState == VirtualMachineStateType.PoweredOff) ||
							(action == ManagementEnums.ActionName.Suspend && result.CurrentState == VirtualMachineStateType.Suspended))
							{
								result.JobSucceed = true;
							}
						}
					}

					return result;
				});
		}

		/// <summary>
		/// Puts the target IP and the exception message into a localized format string for the
		/// result.
		/// </summary>
		private string ProcessExceptionMessage(Exception ex)
		{
			return String.Format(Resources.VIMLIBCODE_IY0_01, TargetIp, ex.Message);
		}

		/// <summary>
		/// Creates a snapshot and, on success, returns the whole refreshed snapshot tree in Data.
		/// </summary>
		public override ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId, string snapshotName, string description, bool memory, bool quiesce)
		{
			return ExecuteActionOnConnection<ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult>(
				(connection25, result) =>
				{
					var vmManagedObjectReference = CreateManagedObjectReference(vmManagedObjectId, ManagementEnums.ManagedObjectType.VirtualMachine);
					if (String.IsNullOrEmpty(snapshotName))
					{
						// An empty name is replaced by the local time in the current culture's "f"
						// pattern (long date, short time).
						snapshotName = DateTime.Now.ToString("f");
					}

					var taskMoRef = connection25.Service.CreateSnapshot_Task(vmManagedObjectReference, snapshotName, description, memory, quiesce);
					MonitorProgressAndUpdateResult(taskMoRef, connection25, result);

					if (result.JobSucceed)
					{
						var snapList = GetSnapshotsList(vmManagedObjectId, connection25);
						if (snapList != null && snapList.Any())
						{
							// Data stays unset when the list cannot be read or is empty.
							result.Data = snapList.ToArray();
						}
					}

					return result;
				});
		}

		/// <summary>
		/// snapshotId is the snapshot's managed object id, the same value PreparesnapshotData puts
		/// into SnapshotEntity.Path; deleteChildren is passed through to the remove task.
		/// </summary>
		public override ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult RemoveVirtualSystemSnapshot(string vmManagedObjectId, string snapshotId, bool deleteChildren)
		{
			return ExecuteActionOnConnection<ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult>(
				(connection25, result) =>
				{
					var snapManagedObjectReference = CreateManagedObjectReference(snapshotId, ManagementEnums.ManagedObjectType.VirtualMachineSnapshot);
					var taskMoRef = connection25.Service.RemoveSnapshot_Task(snapManagedObjectReference, deleteChildren);

					MonitorProgressAndUpdateResult(taskMoRef, connection25, result);

					// Removing the last snapshot leaves an empty list, so Data stays unset even
					// though the job succeeded.
					if (result.JobSucceed)
					{
						var snapList = GetSnapshotsList(vmManagedObjectId, connection25);
						if (snapList != null && snapList.Any())
						{
							result.Data = snapList.ToArray();
						}
					}

					return result;
				});
		}

		/// <summary>
		/// Unlike create and remove, an empty or unreadable snapshot list counts as a failure here.
		/// </summary>
		public override ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult GetVirtualSystemSnapshots(string vmManagedObjectId)
		{
			return ExecuteActionOnConnection<ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult>(
				(connection25, result) =>
				{
					var snapList = GetSnapshotsList(vmManagedObjectId, connection25);
					if (snapList == null || !snapList.Any())
					{
						result.JobSucceed = false;
						result.FailureMessage = Resources.VIMLIBCODE_VZ0_12;
					}
					else
					{
						result.JobSucceed = true;
						result.FailureMessage = String.Empty;
						result.Data = snapList.ToArray();
					}

					return result;
				});
		}

		/// <summary>
		/// Builds one reconfigure spec from the dictionary. Only CPU count and memory in MB are
		/// accepted, and each value's Specified flag is set so the SOAP serializer sends it. An
		/// empty dictionary sends a spec with no fields set.
		/// </summary>
		public override ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult RequestSettingsChangeMethod(string vmManagedObjectId, Dictionary<ManagementEnums.ResourceType, int> newResourceSettings)
		{
			return ExecuteActionOnConnection<ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult>(
				(connection25, result) =>
				{
					var vmManagedObjectReference = CreateManagedObjectReference(vmManagedObjectId, ManagementEnums.ManagedObjectType.VirtualMachine);

					var virtualMachineConfigSpec = new VirtualMachineConfigSpec();
					foreach (var resourceSetting in newResourceSettings)
					{
						switch (resourceSetting.Key)
						{
							case ManagementEnums.ResourceType.CpuCount:
								virtualMachineConfigSpec.numCPUs = resourceSetting.Value;
								virtualMachineConfigSpec.numCPUsSpecified = true;
								break;
							case ManagementEnums.ResourceType.MemoryAmount:
								virtualMachineConfigSpec.memoryMB = resourceSetting.Value;
								virtualMachineConfigSpec.memoryMBSpecified = true;
								break;
							default:
								// The throw happens inside the lambda before any task starts, so
								// ExecuteActionOnConnection turns it into a failed result.
								throw new ArgumentException(string.Format("Invalid resource type: {0}", resourceSetting.Key));
						}
					}

					var taskMoRef = connection25.Service.ReconfigVM_Task(vmManagedObjectReference, virtualMachineConfigSpec);

					MonitorProgressAndUpdateResult(taskMoRef, connection25, result);

					return result;
				});
		}

		public override ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult PerformMigration(string vmManagedObjectId, string destHostManagedObjectId, string storageDestination)
		{
			// The result is created as VmMigrationActionJobResult and returned through the base
			// result type.
			return ExecuteActionOnConnection<ValteMex.VIM.Common.ManagementActions.VmMigrationActionJobResult>(
				(connection25, result) =>
				{
					var vmManagedObjectReference = CreateManagedObjectReference(vmManagedObjectId, ManagementEnums.ManagedObjectType.VirtualMachine);
					var hsManagedObjectReference = CreateManagedObjectReference(destHostManagedObjectId, ManagementEnums.ManagedObjectType.HostSystem);

					ManagedObjectReference taskMoRef;

					if (string.IsNullOrEmpty(ResumedJobId))
					{
						// No resource pool is passed; the task id is stored right away so a
						// resumed job can pick it up.
						taskMoRef = connection25.Service.MigrateVM_Task(
						vmManagedObjectReference, null, hsManagedObjectReference, VirtualMachineMovePriority.defaultPriority, VirtualMachinePowerState.poweredOn, false);

						UpdateActiveJob(taskMoRef.Value);
					}
					else
					{
						taskMoRef = GetTaskReference(ResumedJobId);
					}

					MonitorProgressAndUpdateResult(taskMoRef, connection25, result);

					return result;
				});
		}

		/// <summary>
		/// Moves the VM's storage. When per-disk locators exist, each disk with a DeviceKey goes to
		/// its own datastore and the VM-level datastore follows the first disk; otherwise
		/// everything goes to DestinationPath.
		/// </summary>
		public override ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult PerformRelocation(string vmManagedObjectId, ValteMex.VIM.Common.ManagementActions.StorageRelocationAction action)
		{
			return ExecuteActionOnConnection<ValteMex.VIM.Common.ManagementActions.VmRelocationActionJobResult>(
				(connection25, result) =>
				{
					var vmManagedObjectReference = CreateManagedObjectReference(vmManagedObjectId, ManagementEnums.ManagedObjectType.VirtualMachine);

					var relocatedisks = new List<VirtualMachineRelocateSpecDiskLocator>();
					if (action.DestinationDataStoreDisks != null)
					{
						foreach (var disk in action.DestinationDataStoreDisks)
						{
							// Disks without a DeviceKey have no diskId for a locator and are left
							// out.
							if (disk.DeviceKey != null)
							{
								// disk.Path is used as the datastore's managed object id.
								var dsManagedObjectReference = CreateManagedObjectReference(disk.Path, ManagementEnums.ManagedObjectType.Datastore);
								relocatedisks.Add(
									new VirtualMachineRelocateSpecDiskLocator
									{
										datastore = dsManagedObjectReference,
										diskId = disk.DeviceKey.Value
									});
							}
						}
					}

					var spec = new VirtualMachineRelocateSpec();
					if (relocatedisks.Count > 0)
					{
						// Example: disks 2000→ds-a and 2001→ds-b produce two locators, and
						// spec.datastore becomes ds-a.
						spec.datastore = relocatedisks[0].datastore;
						spec.disk = relocatedisks.ToArray();
					}
					else
					{
						var dsManagedObjectReference = CreateManagedObjectReference(action.DestinationPath, ManagementEnums.ManagedObjectType.Datastore);
						spec.datastore = dsManagedObjectReference;
					}

					ManagedObjectReference taskMoRef;

					if (string.IsNullOrEmpty(ResumedJobId))
					{
						// The task id is stored right away, as in PerformMigration, so a resumed
						// job reattaches to it.
						taskMoRef = connection25.Service.RelocateVM_Task(vmManagedObjectReference, spec, VirtualMachineMovePriority.defaultPriority, false);

						UpdateActiveJob(taskMoRef.Value);
					}
					else
					{
						taskMoRef = GetTaskReference(ResumedJobId);
					}

					MonitorProgressAndUpdateResult(taskMoRef, connection25, result);

					return result;
				});
		}

		/// <summary>
		/// Recursively converts one snapshot tree node into a SnapshotEntity. Path holds the
		/// snapshot's managed object id, and IsLatest marks the node whose id equals
		/// latestSnapshotPath.
		/// </summary>
		private Common.Models.SnapshotEntity PreparesnapshotData(
			VirtualMachineSnapshotTree virtualSnapshot,
			ManagedObjectReference currentSnapshot,
			string latestSnapshotPath)
		{
			var snap = new Common.Models.SnapshotEntity();
			snap.Name = virtualSnapshot.name;
			snap.Path = virtualSnapshot.snapshot.Value;
			snap.CreationTime = virtualSnapshot.createTime;
			snap.IsLatest = latestSnapshotPath != null && virtualSnapshot.snapshot.Value == latestSnapshotPath;
			var childSnaps = new List<Common.Models.SnapshotEntity>();
			if (virtualSnapshot.childSnapshotList != null)
			{
				foreach (var childSnap in virtualSnapshot.childSnapshotList)
				{
					childSnaps.Add(PreparesnapshotData(childSnap, currentSnapshot, latestSnapshotPath));
				}
			}

			// A synthetic child with IsCurrentState set and an empty name and path is added under
			// the snapshot the VM currently runs from, after that snapshot's real children.
			if (currentSnapshot != null && virtualSnapshot.snapshot.Value == currentSnapshot.Value)
			{
				childSnaps.Add(new Common.Models.SnapshotEntity { IsCurrentState = true, Name = string.Empty, Path = string.Empty });
			}

			// Leaf nodes keep Children unset rather than getting an empty array.
			if (childSnaps.Count > 0)
			{
				snap.Children = childSnaps.ToArray();
			}

			return snap;
		}

		/// <summary>
		/// Reads the snapshot tree and the current snapshot in one property call and returns one
		/// entity per root snapshot; it returns null unless exactly two properties come back.
		/// </summary>
		private List<Common.Models.SnapshotEntity> GetSnapshotsList(string vmManagedObjectId, VMwareVim25Connection connection25)
		{
			var vmManagedObjectReference = CreateManagedObjectReference(vmManagedObjectId, ManagementEnums.ManagedObjectType.VirtualMachine);
			var snapList = RetrieveProperties(connection25, vmManagedObjectReference, new[] { "snapshot.rootSnapshotList", "snapshot.currentSnapshot" });
			if (snapList == null || snapList.Length != 2)
			{
				return null;
			}

			VirtualMachineSnapshotTree[] rootSnapshotList;
			ManagedObjectReference referenceCurrentSnapshot;
			// The order of the returned properties is not relied on; the property name decides
			// which value is the tree.
			if (snapList[0].name == "snapshot.rootSnapshotList")
			{
				rootSnapshotList = snapList[0].val as VirtualMachineSnapshotTree[];
				referenceCurrentSnapshot = snapList[1].val as ManagedObjectReference;
			}
			else
			{
				rootSnapshotList = snapList[1].val as VirtualMachineSnapshotTree[];
				referenceCurrentSnapshot = snapList[0].val as ManagedObjectReference;
			}

			var snapListing = new List<Common.Models.SnapshotEntity>();
			var flatList = rootSnapshotList.Flatten(s => s.childSnapshotList).ToList();
			// The latest snapshot is the one with the greatest createTime anywhere in the tree,
			// not the current one. On a tie the first in flattened order wins, and an empty tree
			// gives null.
			var latestSnapshotPath = flatList.FirstOrDefault(s => s.createTime == flatList.Max(x => x.createTime))?.snapshot.Value;
			foreach (var childSnap in rootSnapshotList)
			{
				snapListing.Add(PreparesnapshotData(childSnap, referenceCurrentSnapshot, latestSnapshotPath));
			}

			//We could set machine to older snapshot but latest snap we used to store. Now we will user snopshot creation timestamp
			return snapListing;
		}

		/// <summary>
		/// Either unregisters the VM without a task or destroys it through a task. If the destroy
		/// fails and the VM can no longer be found by uuid, the result gets a specific message and
		/// NeedRedirectToHost.
		/// </summary>
		public override ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult DeleteVM(string vmManagedObjectId, bool onlyUnregister, Guid uuid)
		{
			return ExecuteActionOnConnection<ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult>(
				(connection25, result) =>
				{
					var vmManagedObjectReference = CreateManagedObjectReference(vmManagedObjectId, ManagementEnums.ManagedObjectType.VirtualMachine);

					if (onlyUnregister)
					{
						connection25.Service.UnregisterVM(vmManagedObjectReference);

						// Replaces the prepared result; an exception from UnregisterVM is instead
						// caught by ExecuteActionOnConnection.
						result = new ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult()
						{
							JobSucceed = true,
							FailureMessage = string.Empty
						};
					}
					else
					{
						var taskMoRef = connection25.Service.Destroy_Task(vmManagedObjectReference);

						MonitorProgressAndUpdateResult(taskMoRef, connection25, result);

						if (!result.JobSucceed)
						{
							//if not successful find is the vm on the host
							var vmResult = connection25.Service.FindByUuid(connection25.ServiceContent.searchIndex, null, uuid.ToString(), true, false, true);

							if (vmResult == null)
							{
								//if not then it means the vm was moved, more specific error message is needed

								result.FailureMessage = Resources.VIMLIBCODE_ZS0_26;
								result.NeedRedirectToHost = true;
								return result;
							}
						}
					}

					return result;
				});
		}

		/// <summary>
		/// Deletes a datastore path through the file manager. An empty datacenterMoid falls back to
		/// "ha-datacenter", the datacenter id a standalone ESX host uses.
		/// </summary>
		public override ValteMex.VIM.Common.ManagementActions.DsManagementActionJobResult DeleteDatastoreFile(string filename, string datacenterMoid)
		{
			return ExecuteActionOnConnection<ValteMex.VIM.Common.ManagementActions.DeleteDataStoreFileActionJobResult>(
				(connection25, result) =>
				{
					var datacenterReference = CreateManagedObjectReference(string.IsNullOrEmpty(datacenterMoid) ? "ha-datacenter" : datacenterMoid, ManagementEnums.ManagedObjectType.Datacenter);
					var fileManager = connection25.ServiceContent.fileManager;

					var taskMoRef = connection25.Service.DeleteDatastoreFile_Task(fileManager, filename, datacenterReference);
					MonitorProgressAndUpdateResult(taskMoRef, connection25, result);

					return result;
				});
		}

		///<summary>
		/// VMware guest shutdown run in separate worker thread inside of guest OS. So we need to monitor its progress and
		/// depending of the result we can continue.
		///</summary>
		private bool ShutdownVM(VMwareVim25Connection connection, ManagedObjectReference vmMoRef)
		{
			// Asks the guest OS to shut down, then stores the marker state as the active job so a
			// resumed job waits on the shutdown rather than looking for a task. Any failure
			// returns false, so the caller falls back to power off.
			try
			{
				connection.Service.ShutdownGuest(vmMoRef);
				UpdateActiveJob(GuestShutdownState);

				return MonitorGuestShutdown(connection, vmMoRef);
			}
			catch (Exception e)
			{
				log.Warn("Unable to shutdown Guest OS.", e);
				return false;
			}
		}

		/// <summary>
		/// Polls runtime.powerState every SleepTimeoutMilliseconds until it reads poweredOff or
		/// ShutdownMaxWait has passed. The do-while always runs one check, so a 60 s wait with a 5
		/// s sleep gives about 12 polls.
		/// </summary>
		private bool MonitorGuestShutdown(VMwareVim25Connection connection, ManagedObjectReference vmMoRef)
		{
			//We are within stage 0-50% here 
			UpdateProgress(CurrentProgress);

			var t1 = DateTime.UtcNow;
			try
			{
				do
				{
					var result = RetrieveProperties(connection, vmMoRef, new[] { "runtime.powerState" });
					// A null property array becomes a non-match; an empty array throws and is
					// caught below, which returns false.
					if (result?[0]?.val?.ToString() == "poweredOff")
					{
						return true;
					}

					Thread.Sleep(SleepTimeoutMilliseconds);
				} while (t1 + ShutdownMaxWait > DateTime.UtcNow);
			}
			catch (Exception e)
			{
				log.Warn("Unable to shutdown Guest OS.", e);
				return false;
			}

			log.Warn("Unable to shutdown Guest OS within specified time period.");
			return false;
		}

		private T ExecuteActionOnConnection<T>(Func<VMwareVim25Connection, T, T> action)
			where T : ValteMex.VIM.Common.ManagementActions.ManagementActionJobResult, new()
		{
			var result = new T
			{
				JobSucceed = false,
				FailureMessage = String.Empty
			};

			if (CancelRequest)
			{
				result.IsCanceled = true;
				return result;
			}

			//establish connection
			var connection25 = EstablishConnection();
			if (VmwareVersionUtil.GetSupportedVersions(_url).Contains(VmwareServiceVersion.Vim25) && connection25 != null)
			{
				try
				{
					// Cancellation is checked again after the possibly slow connect, and the
					// finally block still disconnects.
					if (CancelRequest)
					{
						result.IsCanceled = true;
						return result;
					}

					// The action may return a different object than the one it was given, as
					// DeleteVM's unregister path does.
					result = action.Invoke(connection25, result);
				}
				catch (Exception exc)
				{
					result.JobSucceed = false;
					result.FailureMessage = ProcessExceptionMessage(exc);
					log.ErrorFormat("VMware management action error for node {0} - {1}", TargetIp, exc);
				}
				finally
				{
					// Runs on success, failure and cancel alike, so each action uses one
					// connection that ends with it.
					connection25.Disconnect();
					connection25.DisposeContent();
				}
			}
			else
			{
				result.FailureMessage = String.Format(Resources.VIMLIBCODE_ZS0_21, TargetIp);
				log.ErrorFormat("VMware management action error for node {0} - We don't support your version of environment", TargetIp);
			}

			return result;
		}

		/// <summary>
		/// Polls the task's progress, state and error every SleepTimeoutMilliseconds until the task
		/// reaches success or error, or until the properties or state can no longer be read. It
		/// then writes the outcome into result.
		/// </summary>
		private void MonitorProgressAndUpdateResult(ManagedObjectReference taskMoRef, VMwareVim25Connection connection25, Common.ManagementActions.ManagementActionJobResult result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			DynamicProperty[] properties;
			while (true)
			{
				properties = RetrieveProperties(connection25, taskMoRef, new[] { "info.progress", "info.state", "info.error" });

				// Leaving the loop here or at the missing state below reaches the success branch
				// at the end, because no error state was read.
				if (properties == null)
				{
					log.Debug("Breaking job refresh loop because properties are null.");
					break;
				}

				var taskState = properties.FirstOrDefault(q => q.name == "info.state");
				if (taskState == null)
				{
					log.Debug("Breaking job refresh loop because state property cannot be found.");
					break;
				}

				var stateTask = (TaskInfoState)taskState.val;
				if (stateTask == TaskInfoState.success || stateTask == TaskInfoState.error)
				{
					break;
				}

				// A cancel is sent only while the task is running. Once CancelTask returns without
				// error, CancelRequest is cleared so no more cancels go out, and the loop waits
				// for the task to end.
				if (CancelRequest && stateTask == TaskInfoState.running)
				{
					if (CancelRunningTask(taskMoRef, connection25))
					{
						CancelRequest = false;
					}
				}

				// While a cancel is still pending (throttled or failed), canceling progress is
				// reported instead of a percentage.
				if (CancelRequest)
				{
					log.DebugFormat("Current state of your task is: {0}", "canceling");
					UpdateCancelingProgress();
				}
				else
				{
					var progressStatus = properties.FirstOrDefault(q => q.name == "info.progress");
					if (progressStatus != null)
					{
						var taskProgress = progressStatus.val;
						log.DebugFormat("Current state of your task is: {0} %", taskProgress);
						// info.progress arrives as an object and is parsed through its string
						// form, e.g. 42 becomes UpdateProgress(42).
						UpdateProgress(int.Parse(taskProgress.ToString()));
					}
				}

				Thread.Sleep(SleepTimeoutMilliseconds);
			}

			var stateProperty = properties?.FirstOrDefault(q => q.name == "info.state");

			// A task error becomes a failure whose fault type comes from ResolveFaultType; a
			// RequestCanceled fault also marks the result as canceled.
			if (stateProperty != null && ((TaskInfoState)stateProperty.val) == TaskInfoState.error)
			{
				var errorMessage = string.Empty;

				var faultType = ManagementEnums.FaultType.Error;
				var errorProperty = properties.FirstOrDefault(q => q.name == "info.error");
				if (errorProperty != null && errorProperty.val is LocalizedMethodFault)
				{
					var fault = (LocalizedMethodFault)errorProperty.val;
					errorMessage = fault.localizedMessage;
					faultType = ResolveFaultType(fault.fault);
					if (faultType == ManagementEnums.FaultType.Canceled)
					{
						log.InfoFormat(string.Format("Task {0} canceled", taskMoRef.Value));
						result.IsCanceled = true;
					}
				}

				log.ErrorFormat("Task completed with an error: {0}", errorMessage);

				result.JobSucceed = false;
				result.Fault = faultType;
				result.FailureMessage = errorMessage;
			}
			else
			{
				log.Debug("Current state of your task is: 100 %");
				log.Debug("Task completed successfully.");

				// Reached on task success and also when polling stopped without a readable state.
				result.JobSucceed = true;
				result.FailureMessage = string.Empty;
			}
		}

		/// <summary>
		/// Maps the vSphere fault class onto the shared fault kinds; any fault other than
		/// RequestCanceled or InvalidPowerState is Error.
		/// </summary>
		private ManagementEnums.FaultType ResolveFaultType(MethodFault fault)
		{
			if (fault is RequestCanceled)
			{
				return ManagementEnums.FaultType.Canceled;
			}

			if (fault is InvalidPowerState)
			{
				return ManagementEnums.FaultType.InvalidState;
			}

			return ManagementEnums.FaultType.Error;
		}

		/// <summary>
		/// Sends at most one cancel per CancelRequestFrequency, measured from
		/// LastCancelRequestTime. With a 30 s frequency, a call 10 s after the last attempt returns
		/// false without contacting VMware.
		/// </summary>
		private bool CancelRunningTask(ManagedObjectReference taskMoRef, VMwareVim25Connection connection25)
		{
			//We need to give VMware some time before next cancel attempt
			if (LastCancelRequestTime.HasValue && DateTime.UtcNow - LastCancelRequestTime.Value < CancelRequestFrequency)
			{
				return false;
			}

			//Throttling process
			CancelRequestSent = true;
			// The count and time are updated before the call, so a failed attempt still starts a
			// new waiting period.
			CancelRequestCount += 1;
			LastCancelRequestTime = DateTime.UtcNow;
			log.Info($"Cancel request sent to VMware (order: {CancelRequestCount})");

			try
			{
				connection25.Service.CancelTask(taskMoRef);
				return true;
			}
			catch (Exception exception)
			{
				log.Warn($"Task {taskMoRef.Value} cancellation failed", exception);
				return false;
			}
		}

		/// <summary>
		/// Asks the property collector for the named properties of this one object only, with skip
		/// false so the object itself is included. It returns the first object's propSet, or null
		/// when nothing comes back.
		/// </summary>
		private DynamicProperty[] RetrieveProperties(VMwareVim25Connection connection, ManagedObjectReference moRef, string[] pathSet)
		{
			var spec = new PropertyFilterSpec
			{
				propSet = new[]
				{
					new PropertySpec
					{
						all = false,
						allSpecified = false,
						type = moRef.type,
						pathSet = pathSet,
					},
				},
				objectSet = new[]
				{
					new ObjectSpec
					{
						obj = moRef,
						skip = false,
					}
				},
			};

			var result = connection.Service.RetrieveProperties(connection.PropCol, new[] { spec });
			if (result == null)
			{
				return null;
			}

			return result.FirstOrDefault()?.propSet;
		}

		/// <summary>
		/// Rebuilds a Task reference from an id saved by UpdateActiveJob; the server is not
		/// contacted here.
		/// </summary>
		private ManagedObjectReference GetTaskReference(string taskId)
		{
			return new ManagedObjectReference
			{
				type = "Task",
				Value = taskId
			};
		}
	}
}
