/*
 * Carries out machine actions on a Hyper-V host by calling WMI methods on its services. Each
 * action fetches the service and, where needed, the machine, fills the method's input parameters,
 * runs the call through ProcessMethod and turns the resulting WMI job into an action result with
 * PrepareResult. After a snapshot change the machine's snapshot list is reread, so a successful
 * result can carry it. The four implemented actions catch any exception, log it and return a
 * failed result, while relocation, migration and datastore file deletion throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using ValteMex.JobEngine;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.ManagementActions;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Pollers.HyperV.WMI;
using ValteMex.VIM.Strings;
using WmiClassName = ValteMex.VIM.Pollers.HyperV.WMI.VirtualizationV2.WmiClassName;
using WmiMethodName = ValteMex.VIM.Pollers.HyperV.WMI.VirtualizationV2.WmiMethodName;


namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    /// <summary>
    /// Hyper-V manager over the root\virtualization\v2 WMI namespace (Windows Server 2012 and later); snapshots go
    /// through the snapshot service, everything else through the management service.
    /// </summary>
    public class HyperVManagementV2 : HyperVManagementBase
    {
        /// <summary>
        /// The VirtualSystemType of a machine's live settings, compared without regard to case in
        /// IsCurrentSnapshot.
        /// </summary>
        private const string RealizedSystemType = "Microsoft:Hyper-V:System:Realized";

        /// <summary>
        /// SnapshotType 2: a full snapshot, with the memory of a running machine.
        /// </summary>
        private const ushort FullSnapshot = 2;

        /// <summary>
        /// Every argument goes to the base unchanged, and the last base argument is fixed to true.
        /// </summary>
        public HyperVManagementV2(string targetIpAddress, UsernamePasswordCredential credentials, IJobProgressService progressService, string resumedJobId)
            : base(targetIpAddress, credentials, progressService, resumedJobId, true)
        {
        }

        /// <summary>
        /// Two WMI calls: the snapshot service takes the snapshot, then the management service renames it.
        /// </summary>
        public override VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId, string snapshotName, string description, bool memory, bool quiesce)
        {
            VmManagementActionJobResult jobResult;

            // These are declared before the try so that the finally block can dispose whichever
            // ones were obtained, whatever path leaves the method.
            ManagementObject snapshotService = null;
            ManagementObject hypervService = null;
            ManagementObject virtualSytem = null;
            ManagementBaseObject inParams = null;
            try
            {
                snapshotService = GetService(WmiClassName.Msvm_VirtualSystemSnapshotService.ToString());
                hypervService = GetService(WmiClassName.Msvm_VirtualSystemManagementService.ToString());

                string failMessage;
                virtualSytem = GetVm(vmManagedObjectId, out failMessage);
                // A machine that cannot be found ends the action with GetVm's failure message
                // before any snapshot is taken.
                if (virtualSytem == null)
                {
                    return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = failMessage };
                }

                // CreateSnapshot names the machine by its WMI object path.
                inParams = snapshotService.GetMethodParameters(WmiMethodName.CreateSnapshot.ToString());
                inParams["AffectedSystem"] = virtualSytem.Path.Path;
                inParams["SnapshotSettings"] = string.Empty;
                inParams["SnapshotType"] = FullSnapshot;
                WmiJobResult jb = ProcessMethod(snapshotService, inParams, WmiMethodName.CreateSnapshot.ToString());
                // A failed creation is returned at once. Past this point, if the machine has no
                // setting data other than its live settings, the First call below throws and the
                // catch reports the failure.
                jobResult = PrepareResult(jb);
                if (!jobResult.JobSucceed)
                {
                    return jobResult;
                }

                // The new snapshot is the newest setting data of the machine that is not its current state.
                ManagementObject snapshotSettings = virtualSytem.GetRelated("Msvm_VirtualSystemSettingData").OfType<ManagementObject>()
                    .Where(s => !IsCurrentSnapshot(s))
                    .OrderByDescending(GetSnapshotTime)
                    .First();
                // Without a given name, one is built from the machine's ElementName followed by
                // the snapshot's creation time in parentheses, as day.month.year -
                // hour:minute:second.
                if (string.IsNullOrEmpty(snapshotName))
                {
                    snapshotName = virtualSytem["ElementName"] + " - (" + GetSnapshotTime(snapshotSettings).ToString("dd.MM.yyyy - hh:mm:ss") + ")";
                }

                // The name changes only on the local copy; ModifySystemSettings receives the whole
                // object as embedded CIM DTD 2.0 text, which is how the rename reaches the host.
                snapshotSettings["ElementName"] = snapshotName;

                // The snapshot call's parameters are disposed before the variable is reused, since
                // the finally block disposes only the object the variable holds last.
                inParams.Dispose();
                inParams = hypervService.GetMethodParameters(WmiMethodName.ModifySystemSettings.ToString());
                inParams["SystemSettings"] = snapshotSettings.GetText(TextFormat.CimDtd20);
                jb = ProcessMethod(hypervService, inParams, WmiMethodName.ModifySystemSettings.ToString());
                jobResult = PrepareResult(jb);

                if (jobResult.JobSucceed)
                {
                    // The list is reread only after a successful rename; a failed or empty reread
                    // leaves the result without data, but it still counts as a success.
                    VmManagementActionJobResult getSnapshotsResult = GetVirtualSystemSnapshots(vmManagedObjectId, virtualSytem);
                    if (getSnapshotsResult.JobSucceed && getSnapshotsResult.Data.Any())
                    {
                        jobResult.Data = getSnapshotsResult.Data;
                    }
                }

                return jobResult;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("HyperV management action error for node {0} - {1}", TargetIpAddress, ex);

                // Unlike the removal action, this action passes the whole exception rather than
                // only its message to the resource format.
                jobResult = new VmManagementActionJobResult
                {
                    JobSucceed = false,
                    FailureMessage = string.Format(Resources.VIMLIBCODE_ZS0_17, TargetIpAddress, ex)
                };

                return jobResult;
            }
            finally
            {
                // The null-conditional calls skip any object that a failure left unassigned.
                snapshotService?.Dispose();
                hypervService?.Dispose();
                virtualSytem?.Dispose();
                inParams?.Dispose();
            }
        }

        public override VmManagementActionJobResult RemoveVirtualSystemSnapshot(string vmManagedObjectId, string snapshotId, bool deleteChildren)
        {
            VmManagementActionJobResult jobResult = null;

            // With deleteChildren, the snapshot and the whole tree below it are destroyed; the two
            // WMI methods name their snapshot parameter differently, hence the matching choice
            // below.
            WmiMethodName method = deleteChildren ? WmiMethodName.DestroySnapshotTree : WmiMethodName.DestroySnapshot;

            ManagementBaseObject inParams = null;
            ManagementObject snapshotService = null;
            try
            {
                snapshotService = GetService(WmiClassName.Msvm_VirtualSystemSnapshotService.ToString());
                inParams = snapshotService.GetMethodParameters(method.ToString());

                // snapshotId is the WMI path of the snapshot's setting data.
                inParams[deleteChildren ? "SnapshotSettingData" : "AffectedSnapshot"] = snapshotId;
                WmiJobResult jb = ProcessMethod(snapshotService, inParams, method.ToString());
                jobResult = PrepareResult(jb);

                if (jobResult.JobSucceed)
                {
                    // Only the machine ID is passed here, since this action never fetched the
                    // machine object.
                    VmManagementActionJobResult getSnapshotsResult = GetVirtualSystemSnapshots(vmManagedObjectId);
                    if (getSnapshotsResult.JobSucceed && getSnapshotsResult.Data.Any())
                    {
                        jobResult.Data = getSnapshotsResult.Data;
                    }
                }

                return jobResult;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("HyperV management action error for node {0} - {1}", TargetIpAddress, ex);

                // Here only ex.Message goes into the resource string, where the other actions pass
                // the whole exception.
                jobResult = new VmManagementActionJobResult { JobSucceed = false, FailureMessage = string.Format(Resources.VIMLIBCODE_ZS0_17, TargetIpAddress, ex.Message) };

                return jobResult;
            }
            finally
            {
                inParams?.Dispose();
                snapshotService?.Dispose();
            }
        }

        /// <summary>
        /// Maps an action to the RequestedState value of the v2 namespace: Running 2, Off 3, Shut Down 4, Offline (saved) 6,
        /// Quiesce (paused) 9, Reset 11; -1 marks an unmapped action.
        /// </summary>
        protected override int TranslateNewStateRequestCode(ManagementEnums.ActionName actionName)
        {
            switch (actionName)
            {
                case ManagementEnums.ActionName.PowerOn:
                // Resume and PowerOn both ask for Running, so leaving a paused or saved state is
                // the same request as starting the machine.
                case ManagementEnums.ActionName.Resume:
                    return 2;
                case ManagementEnums.ActionName.PowerOff:
                    return 3;
                case ManagementEnums.ActionName.ShutdownGuest:
                    return 4;
                case ManagementEnums.ActionName.Suspend:
                    return 6;
                case ManagementEnums.ActionName.Pause:
                    return 9;
                case ManagementEnums.ActionName.Reset:
                    return 11;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// The machine's own settings are the realized system; every snapshot has a snapshot type.
        /// </summary>
        protected override bool IsCurrentSnapshot(ManagementObject snapshot)
        {
            // A null snapshot is rejected with an argument error rather than failing inside the
            // property lookup.
            if (snapshot == null)
            {
                throw new ArgumentNullException(nameof(snapshot));
            }

            // A missing or non-string type reads as null and compares unequal, so such an object
            // counts as a snapshot.
            return string.Equals(snapshot["VirtualSystemType"] as string, RealizedSystemType, StringComparison.OrdinalIgnoreCase);
        }

        public override VmManagementActionJobResult RequestSettingsChangeMethod(string vmManagedObjectId, Dictionary<ManagementEnums.ResourceType, int> newResourceSettings)
        {
            VmManagementActionJobResult jobResult = null;

            try
            {
                string failMessage;
                // The using blocks dispose the service and the machine on every return inside
                // them, including the early failures.
                using (var hyperVService = GetService(WmiClassName.Msvm_VirtualSystemManagementService.ToString()))
                using (ManagementObject virtualSytem = GetVm(vmManagedObjectId, out failMessage))
                {
                    if (virtualSytem == null)
                    {
                        return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = failMessage };
                    }

                    // Each resource gets its own WMI call, in the dictionary's enumeration order;
                    // the first failure returns at once, and changes made by earlier calls stay
                    // applied.
                    foreach (KeyValuePair<ManagementEnums.ResourceType, int> resourceSetting in newResourceSettings)
                    {
                        // The returned allocation object is sent as-is as the new settings, and
                        // null ends the action with the reason left in failMessage.
                        ManagementObject resourceAllocation = this.GetResourceAllocationSettingData(virtualSytem, resourceSetting.Key, resourceSetting.Value, out failMessage);
                        if (resourceAllocation == null)
                        {
                            return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = failMessage };
                        }

                        using (ManagementBaseObject inParams = hyperVService.GetMethodParameters(WmiMethodName.ModifyResourceSettings.ToString()))
                        {
                            // ModifyResourceSettings takes an array of embedded instances, so the
                            // single object is wrapped in a one-item array.
                            inParams["ResourceSettings"] = new[] { resourceAllocation.GetText(TextFormat.CimDtd20) };
                            WmiJobResult jb = ProcessMethod(hyperVService, inParams, WmiMethodName.ModifyResourceSettings.ToString());
                            jobResult = PrepareResult(jb);

                            if (!jobResult.JobSucceed)
                            {
                                // A new result keeps only the call's failure message and cancel
                                // flag.
                                return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = jobResult.FailureMessage, IsCanceled = jobResult.IsCanceled };
                            }
                        }
                    }

                    // With an empty settings dictionary no call runs and null is returned;
                    // otherwise this is the last call's successful result.
                    return jobResult;
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("HyperV management action error for node {0} - {1}", TargetIpAddress, ex);

                jobResult = new VmManagementActionJobResult { JobSucceed = false, FailureMessage = string.Format(Resources.VIMLIBCODE_ZS0_17, TargetIpAddress, ex) };
                return jobResult;
            }
        }

        public override VmManagementActionJobResult DeleteVM(string vmManagedObjectId, bool onlyUnregister, Guid uuid)
        {
            VmManagementActionJobResult jobResult = null;
            try
            {
                string failMessage;
                using (var hyperVService = GetService(WmiClassName.Msvm_VirtualSystemManagementService.ToString()))
                using (ManagementObject virtualSytem = GetVm(vmManagedObjectId, out failMessage))
                {
                    if (virtualSytem == null)
                    {
                        // A machine that is not found on this host is reported with
                        // NeedRedirectToHost set.
                        return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = failMessage, NeedRedirectToHost = true };
                    }

                    using (ManagementBaseObject inParams = hyperVService.GetMethodParameters(WmiMethodName.DestroySystem.ToString()))
                    {
                        // DestroySystem, like CreateSnapshot, names the machine by its WMI object
                        // path.
                        inParams["AffectedSystem"] = virtualSytem.Path.Path;

                        WmiJobResult jb = ProcessMethod(hyperVService, inParams, WmiMethodName.DestroySystem.ToString());
                        jobResult = PrepareResult(jb);

                        if (!jobResult.JobSucceed)
                        {
                            // After a failed DestroySystem the machine is looked up again. If it
                            // is gone anyway, a fixed resource message with NeedRedirectToHost
                            // replaces the call's own failure; if it still exists, the call's
                            // failure is returned.
                            using (var vmNotExists = GetVm(vmManagedObjectId, out failMessage))
                            {
                                if (vmNotExists == null)
                                {
                                    return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = Resources.VIMLIBCODE_ZS0_26, NeedRedirectToHost = true };
                                }
                            }

                            return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = jobResult.FailureMessage, IsCanceled = jobResult.IsCanceled };
                        }
                    }
                    return jobResult;
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("HyperV management action error for node {0} - {1}", TargetIpAddress, ex);

                jobResult = new VmManagementActionJobResult { JobSucceed = false, FailureMessage = string.Format(Resources.VIMLIBCODE_ZS0_17, TargetIpAddress, ex) };
                return jobResult;
            }
        }

        public override VmManagementActionJobResult PerformRelocation(string vmManagedObjectId, StorageRelocationAction action) => throw new NotSupportedException();

        public override VmManagementActionJobResult PerformMigration(string vmManagedObjectId, string destHostManagedObjectId, string storageDestination) => throw new NotSupportedException();

        public override DsManagementActionJobResult DeleteDatastoreFile(string filename, string datacenterMoid) => throw new NotSupportedException();

        public override void Cancel() { }
    }
}
