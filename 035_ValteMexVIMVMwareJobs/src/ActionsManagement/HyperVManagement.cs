/*
 * Carries out Hyper-V virtual machine management actions over WMI. Each action gets
 * Msvm_VirtualSystemManagementService, looks up the VM with GetVm when it needs one, and fills the
 * WMI method's input parameters. It then runs the method through ProcessMethod and turns the
 * returned WmiJobResult into a VmManagementActionJobResult with PrepareResult. Creating or
 * removing a snapshot also reloads the VM's snapshot list into the result's Data. Exceptions are
 * logged and returned as failed results instead of being rethrown, while relocation, migration and
 * datastore file deletion throw NotSupportedException.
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


namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    public class HyperVManagement : HyperVManagementBase
    {
        /// <summary>
        /// Only forwards its arguments to the base class, always passing false as the last
        /// argument.
        /// </summary>
        public HyperVManagement(string targetIpAddress, UsernamePasswordCredential credentials, IJobProgressService progressService, string resumedJobId)
            : base(targetIpAddress, credentials, progressService, resumedJobId, false)
        {
        }

        /// <summary>
        /// Creating a snapshot takes two WMI calls: CreateVirtualSystemSnapshot makes the snapshot,
        /// then ModifyVirtualSystem writes the chosen name onto the snapshot's settings.
        /// </summary>
        public override VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId, string snapshotName, string description, bool memory, bool quiesce)
        {
            VmManagementActionJobResult jobResult;

            // These are declared outside the try so the finally block can dispose them on every
            // exit, including the early return when the VM is not found.
            ManagementObject hypervService = null;
            ManagementObject virtualSytem = null;
            ManagementBaseObject inParams = null;
            // The same variable is reused for the second WMI call, so the catch and the calls
            // always work with the method currently in progress.
            WmiMethodName method = WmiMethodName.CreateVirtualSystemSnapshot;
            try
            {
                hypervService = GetService(WmiClassName.Msvm_VirtualSystemManagementService.ToString());

                string failMessage;
                // When GetVm returns null, the message it gives back through failMessage becomes
                // the failure message of the result.
                virtualSytem = GetVm(vmManagedObjectId, out failMessage);
                if (virtualSytem == null)
                {
                    return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = failMessage };
                }

                inParams = hypervService.GetMethodParameters(method.ToString());
                // The VM is identified to WMI by its full object path, not by vmManagedObjectId.
                inParams["SourceSystem"] = virtualSytem.Path.Path;
                WmiJobResult jb = ProcessMethod(hypervService, inParams, method.ToString());
                ManagementObject mo = null;
                // The job returned by ProcessMethod is matched by relative path against the VM's
                // related Msvm_ConcreteJob objects, so that the job's own WMI object can lead to
                // the new snapshot.
                foreach (var tmpObj in virtualSytem.GetRelated("Msvm_ConcreteJob").OfType<ManagementObject>())
                {
                    if (tmpObj.Path.RelativePath == jb.Job.Path.RelativePath)
                    {
                        mo = tmpObj;
                        break;
                    }
                }

                // The first Msvm_VirtualSystemsettingData related to that job is taken as the new
                // snapshot's settings.
                ManagementObject snapshotSettings = mo.GetRelated("Msvm_VirtualSystemsettingData").OfType<ManagementObject>().First();
                if (string.IsNullOrEmpty(snapshotName))
                {
                    // A default name is the VM's ElementName followed by " - (" and the snapshot
                    // time as day.month.year - hours:minutes:seconds, then ")". The "hh" format
                    // gives a 12-hour clock with no AM/PM marker.
                    snapshotName = virtualSytem["ElementName"] + " - (" + GetSnapshotTime(snapshotSettings).ToString("dd.MM.yyyy - hh:mm:ss") + ")";
                }

                // Setting the property only changes the local copy. The rename reaches Hyper-V
                // when this object is sent as CIM DTD 2.0 text in the ModifyVirtualSystem call
                // below.
                snapshotSettings["ElementName"] = snapshotName;

                method = WmiMethodName.ModifyVirtualSystem;
                inParams = hypervService.GetMethodParameters(method.ToString());
                inParams["ComputerSystem"] = virtualSytem.Path.Path;
                inParams["SystemsettingData"] = snapshotSettings.GetText(TextFormat.CimDtd20);

                jb = ProcessMethod(hypervService, inParams, method.ToString());
                // The result reports the outcome of the rename job, not of the snapshot creation.
                jobResult = PrepareResult(jb);

                if (jobResult.JobSucceed)
                {
                    VmManagementActionJobResult getSnapshotsResult = GetVirtualSystemSnapshots(vmManagedObjectId, virtualSytem);
                    // The reloaded snapshot list replaces Data only when the reload succeeds and
                    // is non-empty; otherwise Data keeps whatever PrepareResult put there.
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

                // The full exception text goes into the failure message here, whereas the removal
                // method uses only ex.Message.
                jobResult = new VmManagementActionJobResult
                {
                    JobSucceed = false,
                    FailureMessage = string.Format(Resources.VIMLIBCODE_ZS0_17, TargetIpAddress, ex)
                };

                return jobResult;
            }
            finally
            {
                hypervService?.Dispose();
                virtualSytem?.Dispose();
                inParams?.Dispose();
            }
        }

        /// <summary>
        /// No VM lookup happens here: snapshotId is passed as-is as SnapshotSettingData, and
        /// deleteChildren selects the tree removal method instead of the single-snapshot one.
        /// </summary>
        public override VmManagementActionJobResult RemoveVirtualSystemSnapshot(string vmManagedObjectId, string snapshotId, bool deleteChildren)
        {
            VmManagementActionJobResult jobResult = null;

            WmiMethodName method = deleteChildren ? WmiMethodName.RemoveVirtualSystemSnapshotTree : WmiMethodName.RemoveVirtualSystemSnapshot;

            ManagementBaseObject inParams = null;
            ManagementObject hypervService = null;
            try
            {
                hypervService = GetService(WmiClassName.Msvm_VirtualSystemManagementService.ToString());
                inParams = hypervService.GetMethodParameters(method.ToString());

                inParams["SnapshotSettingData"] = snapshotId;
                WmiJobResult jb = ProcessMethod(hypervService, inParams, method.ToString());
                jobResult = PrepareResult(jb);
                // A null result from PrepareResult is reported as a failure with an empty message.
                if (jobResult == null)
                {
                    return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = string.Empty };
                }

                if (jobResult.JobSucceed)
                {
                    // This uses the overload without a VM object, because this method never
                    // fetched one.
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

                jobResult = new VmManagementActionJobResult { JobSucceed = false, FailureMessage = string.Format(Resources.VIMLIBCODE_ZS0_17, TargetIpAddress, ex.Message) };

                return jobResult;
            }
            finally
            {
                inParams?.Dispose();
                hypervService?.Dispose();
            }
        }

        /// <summary>
        /// Maps an action to the RequestedState value for Hyper-V; Resume uses the same code as
        /// PowerOn, ShutdownGuest (after a graceful shutdown that failed) the same as PowerOff, and
        /// -1 marks an unmapped action.
        /// </summary>
        protected override int TranslateNewStateRequestCode(ManagementEnums.ActionName actionName)
        {
            switch (actionName)
            {
                case ManagementEnums.ActionName.PowerOn:
                case ManagementEnums.ActionName.Resume:
                    return 2;
                case ManagementEnums.ActionName.PowerOff:
                    return 3;
                case ManagementEnums.ActionName.Suspend:
                    return 32769;
                case ManagementEnums.ActionName.Reset:
                    return 11;
                case ManagementEnums.ActionName.ShutdownGuest:
                    return 3;
                default:
                    return -1;
            }
        }

        protected override bool IsCurrentSnapshot(ManagementObject snapshot)
        {
            if (snapshot == null)
            {
                throw new ArgumentNullException(nameof(snapshot));
            }

            return snapshot["SettingType"].ToString() == "3"; // 3 - Current
        }

        /// <summary>
        /// Each entry of newResourceSettings is sent in its own ModifyVirtualSystemResources call,
        /// in dictionary order. The first failure stops the loop and returns, and nothing here
        /// undoes the changes already applied. With an empty dictionary the loop does not run and
        /// the null jobResult is returned.
        /// </summary>
        public override VmManagementActionJobResult RequestSettingsChangeMethod(string vmManagedObjectId, Dictionary<ManagementEnums.ResourceType, int> newResourceSettings)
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
                        return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = failMessage };
                    }

                    foreach (KeyValuePair<ManagementEnums.ResourceType, int> resourceSetting in newResourceSettings)
                    {
                        // A null return ends the method with the message supplied through
                        // failMessage, before any WMI change is made for that entry.
                        ManagementObject resourceAllocation = this.GetResourceAllocationSettingData(virtualSytem, resourceSetting.Key, resourceSetting.Value, out failMessage);
                        if (resourceAllocation == null)
                        {
                            return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = failMessage };
                        }

                        // The WMI parameter takes an array of embedded-instance strings, so the
                        // single serialized settings object is wrapped in a one-element array.
                        string[] res = { resourceAllocation.GetText(TextFormat.CimDtd20) };

                        using (ManagementBaseObject inParams = hyperVService.GetMethodParameters(WmiMethodName.ModifyVirtualSystemResources.ToString()))
                        {
                            inParams["ComputerSystem"] = virtualSytem.Path.Path;
                            inParams["ResourcesettingData"] = res;
                            WmiJobResult jb = ProcessMethod(hyperVService, inParams, WmiMethodName.ModifyVirtualSystemResources.ToString());
                            jobResult = PrepareResult(jb);

                            if (!jobResult.JobSucceed)
                            {
                                // A failure is reported as a new result carrying only the failure
                                // message and the cancel flag from the job result.
                                return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = jobResult.FailureMessage, IsCanceled = jobResult.IsCanceled };
                            }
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

        /// <summary>
        /// Destroys the VM through DestroyVirtualSystem. A VM that cannot be found is reported with
        /// NeedRedirectToHost set.
        /// </summary>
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
                        return new VmManagementActionJobResult { JobSucceed = false, FailureMessage = failMessage, NeedRedirectToHost = true };
                    }

                    using (ManagementBaseObject inParams = hyperVService.GetMethodParameters(WmiMethodName.DestroyVirtualSystem.ToString()))
                    {
                        inParams["ComputerSystem"] = virtualSytem.Path.Path;

                        WmiJobResult jb = ProcessMethod(hyperVService, inParams, WmiMethodName.DestroyVirtualSystem.ToString());
                        jobResult = PrepareResult(jb);

                        if (!jobResult.JobSucceed)
                        {
                            // After a failed destroy, the VM is looked up again; if it is no
                            // longer found, a fixed message with NeedRedirectToHost is returned
                            // instead of the job's own failure.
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

        /// <summary>
        /// Cancel does nothing for Hyper-V actions.
        /// </summary>
        public override void Cancel() { }
    }
}
