/*
 * Provides the shared base for VM and datastore management actions. Derived classes implement the
 * platform-specific operations. This class supplies convenience overloads that forward to those
 * operations with defaults, plus progress and cancellation bookkeeping. Removing the latest
 * snapshot chains two abstract calls: it lists the snapshots, then removes one by path. Progress
 * reports are serialized to XML and sent to an optional job progress service, tagged with the job
 * id last set through UpdateActiveJob, so that call must come first for reports to carry an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Logging;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.Extensions;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.ManagementActions;
using IActionsManagement = ValteMex.VIM.Common.ManagementActions.IActionsManagement;
using JobProgress = ValteMex.JobEngine.IJobProgressService;

namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    public abstract class ActionsManagementBase : IActionsManagement
    {
        /// <summary>
        /// CancelingState has the same text as the IsCancellationPending property that
        /// UpdateCancelingProgress sets.
        /// </summary>
        public const string CancelingState = "IsCancellationPending";
        public const string TaskUpdatedState = "TaskUpdated";

        protected const string GuestShutdownState = "ShutdownGuest";
        protected static readonly Log log = new Log();
        /// <summary>
        /// This field is static, so the config value (in seconds, default 10) is read once when the
        /// type initializes, not once per instance.
        /// </summary>
        protected static TimeSpan CancelRequestFrequency = TimeSpan.FromSeconds(
            ConfigSettingHelper.GetInt("CancelRequestFrequency", 10));
        /// <summary>
        /// These hold cancellation state per instance; Cancel sets CancelRequest, and nothing in
        /// this class resets it.
        /// </summary>
        protected bool CancelRequest;
        protected bool CancelRequestSent;
        protected int CancelRequestCount;
        protected DateTime? LastCancelRequestTime;
        /// <summary>
        /// This is read once from config in milliseconds, default 1000, and is not readonly.
        /// </summary>
        protected static int SleepTimeoutMilliseconds = ConfigSettingHelper.GetInt("SleepTimeoutMilliseconds", 1000);
        
        /// <summary>
        /// The config key is in minutes, default 5.
        /// </summary>
        protected static readonly TimeSpan ShutdownMaxWait = TimeSpan.FromMinutes(
            ConfigSettingHelper.GetInt("ShutdownMaxWaitM", 5));

        protected IPAddress TargetIpAddress;
        protected UsernamePasswordCredential Credentials;
        protected JobProgress ProgressService;
        protected string ResumedJobId;
        protected string ActiveJobId;
        protected int CurrentProgress;

        public abstract VirtualizationPlatform GetPlatform();
        public abstract VmManagementActionJobResult RequestStateChangeMethod(string vmManagedObjectId, ManagementEnums.ActionName action);
        public abstract VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId, string snapshotName, string description, bool memory, bool quiesce);

        /// <summary>
        /// Forwards with memory and quiesce both false.
        /// </summary>
        public VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId, string snapshotName, string description)
        {
            return CreateVirtualSystemSnapshot(vmManagedObjectId, snapshotName, description, false, false);
        }

        /// <summary>
        /// Forwards with a null name and description, so the derived implementation decides how to
        /// handle them.
        /// </summary>
        public VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId)
        {
            return CreateVirtualSystemSnapshot(vmManagedObjectId, null, null, false, false);
        }

        public VmManagementActionJobResult RemoveLatestVirtualSystemSnapshot(string vmManagedObjectId)
        {
            var snaps = GetVirtualSystemSnapshots(vmManagedObjectId);

            // Searches the returned snapshots together with their nested Children and takes the
            // first one flagged IsLatest.
            var snap = snaps.Data
                            .Flatten(t => t.Children)
                            .FirstOrDefault(s => s.IsLatest);

            if (snap == null)
            {
                log.WarnFormat("{0} : There is no snapshot of Virtual Machine to Delete  (vmId = {1})", TargetIpAddress, vmManagedObjectId);

                return new VmManagementActionJobResult
                {
                    JobSucceed = false,
                    FailureMessage = string.Format(Strings.Resources.VIMLIBCODE_ZS0_17, TargetIpAddress, Strings.Resources.VIMLIBCODE_LV0_18)
                };
            }

            // The snapshot's Path is what is passed as snapshotId, and deleteChildren is false, so
            // deleting child snapshots is not requested.
            return RemoveVirtualSystemSnapshot(vmManagedObjectId, snap.Path, false);
        }

        public abstract VmManagementActionJobResult RemoveVirtualSystemSnapshot(string vmManagedObjectId, string snapshotId, bool deleteChildren);

        public abstract VmManagementActionJobResult GetVirtualSystemSnapshots(string vmManagedObjectId);

        public abstract VmManagementActionJobResult RequestSettingsChangeMethod(string vmManagedObjectId, Dictionary<ManagementEnums.ResourceType, int> newResourceSettings);

        public VmManagementActionJobResult DeleteVM(string vmManagedObjectId, Guid uuid)
        {
            // onlyUnregister defaults to false.
            return DeleteVM(vmManagedObjectId, false, uuid);
        }

        public abstract VmManagementActionJobResult DeleteVM(string vmManagedObjectId, bool onlyUnregister, Guid uuid);
        public abstract VmManagementActionJobResult PerformRelocation(string vmManagedObjectId, StorageRelocationAction action);
        public abstract VmManagementActionJobResult PerformMigration(string vmManagedObjectId, string destHostManagedObjectId, string storageDestination);
        public abstract DsManagementActionJobResult DeleteDatastoreFile(string filename, string datacenterMoid);

        protected void UpdateProgress(int percent)
        {
            // CurrentProgress is updated even when ProgressService is null and nothing is
            // reported.
            CurrentProgress = percent;
            var progress = new ManagementActionsJobProgress
            {
                Percent = percent,
                JobId = ActiveJobId
            };

            ProgressService?.UpdateProgress(progress.XMLSerialize());
        }

        protected void UpdateCancelingProgress()
        {
            // Sends only the cancellation flag; Percent and JobId keep their defaults, so this
            // report carries no job id.
            var progress = new ManagementActionsJobProgress { IsCancellationPending = true };

            ProgressService?.UpdateProgress(progress.XMLSerialize());
        }

        protected void UpdateActiveJob(string jobId)
        {
            ActiveJobId = jobId;
        }

        public virtual void Cancel()
        {
            // Only records the request, so a running operation stops only if its code polls
            // CancelRequest; the method is virtual, so derived classes can add their own cancel
            // handling.
            CancelRequest = true;
            log.Info("Cancel request received");
        }
    }
}
