/*
 * Implements the management action interface without contacting any platform: every action waits
 * for a configurable duration, reporting progress in ten steps, then returns a result of the
 * requested type. The outcome is success, a fixed failure message when the DummyManagement.FailJob
 * setting is true, or a canceled result if Cancel was called during the wait. Progress reports
 * carry one job id generated per instance.
 */
using System;
using System.Threading;
using ValteMex.JobEngine;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.ManagementActions;

namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    internal class DummyManagement : IActionsManagement
    {
        private const string DummyManagementFailJobSettingsKey = "DummyManagement.FailJob";
        private const string DummyManagementActionDurationSettingsKey = "DummyManagement.ActionDurationM";
        private readonly IJobProgressService _jobProgressService;
        /// <summary>
        /// This is the total simulated time per action, in minutes from config (default 1), read
        /// once when the instance is created.
        /// </summary>
        private readonly TimeSpan _actionDuration = TimeSpan.FromMinutes(ConfigSettingHelper.GetInt(DummyManagementActionDurationSettingsKey, 1));
        private bool _isCanceled;
        /// <summary>
        /// There is one id per instance, so every action run by the same object reports progress
        /// under the same job id.
        /// </summary>
        private readonly Guid _taskId = Guid.NewGuid();

        public DummyManagement(IJobProgressService jobProgressService)
        {
            _jobProgressService = jobProgressService;
        }

        public VirtualizationPlatform GetPlatform()
        {
            // Throws on every call, because this class reports no platform.
            throw new NotSupportedException();
        }

        public VmManagementActionJobResult RequestStateChangeMethod(string vmManagedObjectId, global::ValteMex.VIM.Common.Enums.ManagementEnums.ActionName action)
        {
            // The wait and outcome come first, and the state below is then set whether the result
            // succeeded, failed or was canceled. Actions not listed keep the result's default
            // CurrentState.
            var result = PerformActionAndCreateResult<VmManagementActionJobResult>();
            switch (action)
            {
                case global::ValteMex.VIM.Common.Enums.ManagementEnums.ActionName.PowerOff:
                    result.CurrentState = global::ValteMex.VIM.Common.Models.VirtualMachineStateType.Off;
                    break;
                case global::ValteMex.VIM.Common.Enums.ManagementEnums.ActionName.HostReboot:
                    result.CurrentState = global::ValteMex.VIM.Common.Models.VirtualMachineStateType.On;
                    break;
                case global::ValteMex.VIM.Common.Enums.ManagementEnums.ActionName.ShutdownGuestOS:
                    result.CurrentState = global::ValteMex.VIM.Common.Models.VirtualMachineStateType.Suspended;
                    break;
            }

            return result;
        }

        public VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId)
        {
            return PerformActionAndCreateResult<VmManagementActionJobResult>();
        }

        public VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId, string snapshotName, string description)
        {
            return PerformActionAndCreateResult<VmManagementActionJobResult>();
        }

        public VmManagementActionJobResult CreateVirtualSystemSnapshot(string vmManagedObjectId, string snapshotName, string description, bool memory, bool quiesce)
        {
            return PerformActionAndCreateResult<VmManagementActionJobResult>();
        }

        public VmManagementActionJobResult GetVirtualSystemSnapshots(string vmManagedObjectId)
        {
            return PerformActionAndCreateResult<VmManagementActionJobResult>();
        }

        public VmManagementActionJobResult RemoveLatestVirtualSystemSnapshot(string vmManagedObjectId)
        {
            return PerformActionAndCreateResult<VmManagementActionJobResult>();
        }

        public VmManagementActionJobResult RemoveVirtualSystemSnapshot(string vmManagedObjectId, string snapshotId, bool deleteChildren)
        {
            return PerformActionAndCreateResult<VmManagementActionJobResult>();
        }

        public VmManagementActionJobResult RequestSettingsChangeMethod(string vmManagedObjectId, System.Collections.Generic.Dictionary<global::ValteMex.VIM.Common.Enums.ManagementEnums.ResourceType, int> newResourceSettings)
        {
            return PerformActionAndCreateResult<VmManagementActionJobResult>();
        }

        public VmManagementActionJobResult DeleteVM(string vmManagedObjectId, bool onlyUnregister, Guid uuid)
        {
            return PerformActionAndCreateResult<VmManagementActionJobResult>();
        }

        public VmManagementActionJobResult DeleteVM(string vmManagedObjectId, Guid uuid)
        {
            return PerformActionAndCreateResult<VmManagementActionJobResult>();
        }

        public VmManagementActionJobResult PerformRelocation(string vmManagedObjectId, StorageRelocationAction action)
        {
            // Returns a relocation-specific result type through the base result type;
            // PerformMigration below follows the same pattern.
            return PerformActionAndCreateResult<VmRelocationActionJobResult>();
        }

        public VmManagementActionJobResult PerformMigration(string vmManagedObjectId, string destHostManagedObjectId, string storageDestination)
        {
            return PerformActionAndCreateResult<VmMigrationActionJobResult>();
        }

        public DsManagementActionJobResult DeleteDatastoreFile(string filename, string datacenterMoid)
        {
            return PerformActionAndCreateResult<DsManagementActionJobResult>();
        }

        public void Cancel()
        {
            // Only sets a flag; the running wait notices it at the start of its next step, after
            // the current sleep ends.
            _isCanceled = true;
        }

        private bool DelayAndUpdateProgress()
        {
            // Splits the total duration into ten equal sleeps; with the default of one minute,
            // each step lasts 6 seconds.
            var actionDuration = new TimeSpan(_actionDuration.Ticks / 10);

            // Cancellation is checked before each step, so up to one step's sleep can pass after
            // Cancel. Progress goes 0, 10, ..., 90, and 100 is never reported.
            for (int i = 0; i < 10 && !_isCanceled; i++)
            {
                UpdateProgress(i * 10);
                Thread.Sleep(actionDuration);
            }

            // A cancel that arrives after the last sleep but before this return still yields
            // false, so the action is reported as canceled.
            return !_isCanceled;
        }

        private T PerformActionAndCreateResult<T>() where T : ManagementActionJobResult, new()
        {
            // The fail setting is checked only after a wait that was not canceled, so cancellation
            // takes precedence over a configured failure.
            if (DelayAndUpdateProgress())
            {
                if (!ConfigSettingHelper.GetBool(DummyManagementFailJobSettingsKey, false))
                {
                    return new T
                    {
                        JobSucceed = true,
                        FailureMessage = string.Empty
                    };
                }
                
                return new T
                {
                    JobSucceed = false,
                    FailureMessage = "Management job failed"
                };
            }
            
            // FailureMessage is left unset on cancellation.
            return new T
            {
                JobSucceed = false,
                IsCanceled = true
            };
        }

        private void UpdateProgress(int percent)
        {
            var progress = new ManagementActionsJobProgress
            {
                Percent = percent,
                JobId = _taskId.ToString()
            };

            // Nothing is sent when the constructor received no progress service.
            _jobProgressService?.UpdateProgress(progress.XMLSerialize());
        }
    }
}
