/*
 * Runs one VM or datastore management action as a job-engine job and stores the outcome as XML in
 * the job's result storage. Execute gets the progress and description services, deserializes the
 * job configuration, and builds a manager: a DummyManagement when the runtime setting enables it,
 * otherwise the subclass's PrepareManager. It then dispatches on the managed object type and times
 * the work. A failure while preparing or running the action becomes a failed result of the
 * matching type instead of an exception, so a result stream is written in both cases. The manager
 * is kept in a field so that a separate Cancel call can reach it.
 */
using System;
using System.Diagnostics;

using ValteMex.JobEngine;
using ValteMex.JobEngine.Streaming;
using ValteMex.Logging;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Common;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Enums;
using static ValteMex.VIM.Common.Enums.ManagementEnums;
using ValteMex.VIM.Common.ManagementActions;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Serializer;
using ValteMex.VIM.Strings;

using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    /// <summary>
    /// Job implementation for performing all vm/host management actions
    /// </summary>
    public abstract class ManagementActionsJobBase : IJob2
    {

        protected static readonly Log log = new Log();


        /// <summary>
        /// Assigned in Execute once the manager is prepared and read by Cancel. It stays null until
        /// then, so a cancel that arrives earlier does nothing.
        /// </summary>
        private Common.ManagementActions.IActionsManagement _manager;
        /// <summary>
        /// Static and lazy, so the runtime setting is read once per process on first use, and that
        /// value applies to every later job in the process.
        /// </summary>
        private static readonly Lazy<bool> IsDummyManagementEnabled = new Lazy<bool>(VirtualizationRuntimeSettings.IsDummyManagementEnabled);

        /// <summary>
        /// Initializes the management object
        /// </summary>
        /// <param name="configuration">Job description containing the job parameters</param>
        /// <param name="progressService">Job progress service instance</param>
        /// <returns>Transient management instance</returns>
        protected abstract IActionsManagement PrepareManager(
            ManagementJobDescriptionBase configuration, IJobProgressService progressService);

        /// <summary>
        /// Set in Execute before PrepareManager is called, so subclasses can read the stored job
        /// description from it there. It is null before Execute runs.
        /// </summary>
        protected IJobDescriptionService JobDescriptionService { get; private set; }

        /// <summary>
        /// Executes the cancel job request from the job engine.
        /// </summary>
        public void Cancel()
        {
            _manager?.Cancel();
        }

        /// <summary>
        /// Does not support Output stream. Exists to satisfy the IJob interface. There is no support for streaming responses to job engine.
        /// </summary>
        public void Execute(IJobResultStorage output)
        {
            // The engine must use the IJobExecutionHost overload; any call to this one throws.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Executes the job request from the job engine.
        /// </summary>
        public void Execute(IJobExecutionHost host)
        {
            // The outer handler only logs and rethrows. A null host, a missing description
            // service, bad configuration XML or a failure while writing the result reach the
            // engine as exceptions, unlike failures of the action itself.
            try
            {
                if (host == null)
                {
                    throw new ArgumentNullException("host");
                }
                // The progress service is passed on as returned, without a null check.
                var progressService = host.GetHostService<IJobProgressService>();
                JobDescriptionService = host.GetHostService<IJobDescriptionService>();
                if (JobDescriptionService == null)
                {
                    throw new InvalidOperationException("Unable to retrieve Job Description Service");
                }
                ManagementActionJobResult result = null;
                // The later casts to ManagementVMJobDescription or ManagementDSJobDescription need
                // the deserialized object to be the concrete type that matches its
                // ManagedObjectType.
                ManagementJobDescriptionBase managementActionParameters =
                    new Serializer().FromXmlString<ManagementJobDescriptionBase>(
                        JobDescriptionService.JobDescription.JobDetailConfiguration);
                // The timing covers preparing the manager, the action and the failure handling,
                // but not writing the result.
                var sw = new Stopwatch();
                sw.Start();
                try
                {
                    // Stored in the field before dispatch so that Cancel can reach the manager
                    // while a long action is running.
                    _manager = PrepareManagerInternal(managementActionParameters, progressService);
                    switch (managementActionParameters.ManagedObjectType)
                    {
                        case ManagedObjectType.VirtualMachine:
                            result = ProcessVMManagementAction(
                                (ManagementVMJobDescription)managementActionParameters, _manager);
                            break;
                        case ManagedObjectType.Datastore:
                            result = ProcessDSManagementAction(
                                (ManagementDSJobDescription)managementActionParameters, _manager);
                            break;
                        // An unknown object type throws here. The catch below turns it into a
                        // plain ManagementActionJobResult failure.
                        default:
                            throw new ArgumentException(
                                string.Format(
                                    "Invalid managed object type: {0}", managementActionParameters.ManagedObjectType));
                    }
                }
                catch (Exception ex)
                {
                    // For a WMI security exception the message is a resource text built from the
                    // target IP and a second resource string. Any other exception keeps its own
                    // message.
                    string failureMessage = ex is WmiSecurityException
                                                ? string.Format(Resources.VIMLIBCODE_ZS0_17, managementActionParameters.TargetIp,
                                                                Resources.VIMLIBCODE_LV0_20)
                                                : ex.Message;
                    log.Error("Executing management action failed", ex);
                    // The failure result still uses the concrete type for the object, so the VM or
                    // datastore identifiers, the action name and the user are filled in as on
                    // success.
                    switch (managementActionParameters.ManagedObjectType)
                    {
                        case ManagedObjectType.VirtualMachine:
                            result = new VmManagementActionJobResult { JobSucceed = false, FailureMessage = failureMessage };
                            FetchVMResultDetails((VmManagementActionJobResult)result, (ManagementVMJobDescription)managementActionParameters);
                            break;
                        case ManagedObjectType.Datastore:
                            result = new DsManagementActionJobResult { JobSucceed = false, FailureMessage = failureMessage };
                            FetchDatastoreResultDetails((DsManagementActionJobResult)result, (ManagementDSJobDescription)managementActionParameters);
                            break;
                        default:
                            result = new ManagementActionJobResult { JobSucceed = false, FailureMessage = failureMessage };
                            break;
                    }
                   
                }
                sw.Stop();
                // The result is never null here, because either the dispatch or the catch block
                // has assigned it.
                result.Duration = sw.Elapsed;

                // The result goes to a stream named VIM.Job.resultInfo. It is serialized with
                // ManagementActionJobResult as the declared type, whatever its concrete class.
                using (var resultInfoStream = host.GetHostService<IJobResultStorage>().CreateStream("VIM.Job.resultInfo"))
                {
                    var resultInfoSerializer = new XmlSerializer(typeof(ManagementActionJobResult));
                    resultInfoSerializer.Serialize(resultInfoStream, result);

                    if (result.JobSucceed)
                    {
                        log.InfoFormat("Management action {0} was performed successfully", managementActionParameters.Action.ActionType);
                    }
                    else
                    {
                        log.ErrorFormat("Management action {0} failed with error: {1}", managementActionParameters.Action.ActionType, result.FailureMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Exception: {0}", ex);
                throw;
            }
        }

        private IActionsManagement PrepareManagerInternal(ManagementJobDescriptionBase configuration, IJobProgressService progressService)
        {
            // When the dummy setting is on, the subclass's PrepareManager is never called, so no
            // credentials are read.
            return IsDummyManagementEnabled.Value ? new DummyManagement(progressService) : PrepareManager(configuration, progressService);
        }

        /// <summary>
        /// Each action type casts actionParameters.Action to its own action class before calling
        /// the matching manager method. Exceptions are not caught here, so they reach the failure
        /// handling in Execute.
        /// </summary>
        private VmManagementActionJobResult ProcessVMManagementAction(ManagementVMJobDescription actionParameters, IActionsManagement manager)
        {
            VmManagementActionJobResult result = null;
            Dictionary<ResourceType, int> settings = null;
            switch (actionParameters.Action.ActionType)
            {
                case ActionName.TakeSnapshot:
                    var takeSnapshotActionParam = (TakeSnapshotAction)actionParameters.Action;
                    // With a snapshot name, the three-argument overload is used and the
                    // description is an empty string. With a null or empty name, the
                    // single-argument overload is used.
                    if (!string.IsNullOrEmpty(takeSnapshotActionParam.SnapshotName))
                    {
                        result = manager.CreateVirtualSystemSnapshot(actionParameters.VmManagedObjectId,
                                              takeSnapshotActionParam.SnapshotName,
                                              string.Empty);
                    }
                    else
                    {
                        result = manager.CreateVirtualSystemSnapshot(actionParameters.VmManagedObjectId);
                    }
                    break;
                case ActionName.DeleteSnapshot:
                    var deleteSnapshotActionParam = (DeleteSnapshotAction)actionParameters.Action;
                    // For the Latest delete type, SnapshotName and RemoveChildren are ignored.
                    result = deleteSnapshotActionParam.DeleteType == DeleteSnapshotType.Latest
                                 ? manager.RemoveLatestVirtualSystemSnapshot(actionParameters.VmManagedObjectId)
                                 : manager.RemoveVirtualSystemSnapshot(actionParameters.VmManagedObjectId,
                                                          deleteSnapshotActionParam.SnapshotName,
                                                          deleteSnapshotActionParam.RemoveChildren);
                    break;
                case ActionName.RetrieveSnapshots:
                    result = manager.GetVirtualSystemSnapshots(actionParameters.VmManagedObjectId);
                    break;
                case ActionName.ChangeSettings:
                    var changeSettingsActionParam = (ChangeSettingsAction)actionParameters.Action;
                    // An empty settings list throws an ApplicationException, which Execute reports
                    // as a failed result carrying that message.
                    if (changeSettingsActionParam.Settings.Count == 0)
                    {
                        throw new System.ApplicationException("No resource settings specified");
                    }
                    else
                    {
                        // The settings are keyed by resource Name. Two entries with the same Name
                        // make ToDictionary throw ArgumentException, which also becomes a failed
                        // result.
                        settings = changeSettingsActionParam.Settings.ToDictionary(
                            kvp => kvp.Name,
                            kvp => kvp.NewValue);
                    }
                    result = manager.RequestSettingsChangeMethod(actionParameters.VmManagedObjectId, settings);
                    break;
                case ActionName.DeleteVM:
                    result = manager.DeleteVM(actionParameters.VmManagedObjectId, actionParameters.Uuid);
                    break;
                case ActionName.UnregisterVM:
                    // Unregistering uses the same manager method as deleting, with an extra true
                    // argument.
                    result = manager.DeleteVM(actionParameters.VmManagedObjectId, true, actionParameters.Uuid);
                    break;
                case ActionName.PerformMigration:
                    var migrationActionParam = (MigrationAction)actionParameters.Action;
                    result = manager.PerformMigration(actionParameters.VmManagedObjectId, migrationActionParam.HostManagedObjectId, migrationActionParam.StorageDestination);
                    // The destination host ID is copied only on success. The cast relies on the
                    // manager returning a VmMigrationActionJobResult for this call.
                    if (result.JobSucceed)
                    {
                        ((VmMigrationActionJobResult)result).DestinationHostId = migrationActionParam.HostID;
                    }
                    break;
                case ActionName.PerformRelocation:
                    var relocationActionParam = (StorageRelocationAction)actionParameters.Action;
                    result = manager.PerformRelocation(actionParameters.VmManagedObjectId, relocationActionParam);
                    // The datastore name and ID are copied only on success and need a
                    // VmRelocationActionJobResult from the manager.
                    if (result.JobSucceed)
                    {
                        ((VmRelocationActionJobResult)result).DestinationDatastoreName = relocationActionParam.DatastoreName;
                        ((VmRelocationActionJobResult)result).DestinationDatastoreId = relocationActionParam.DatastoreID;
                    }
                    break;
                default:
                    // Every other action type goes to the generic state-change call.
                    result =
                        manager.RequestStateChangeMethod(actionParameters.VmManagedObjectId,
                                                         actionParameters.Action.ActionType);
                    // On success the expected state is set from the action: Suspend gives
                    // Suspended, and Clone gives On like PowerOn. Other action types keep whatever
                    // CurrentState the manager returned.
                    if (result.JobSucceed)
                    {
                        switch (actionParameters.Action.ActionType)
                        {
                            case ActionName.PowerOn:
                            case ActionName.Clone:
                                result.CurrentState = VirtualMachineStateType.On;
                                break;
                            case ActionName.PowerOff:
                                result.CurrentState = VirtualMachineStateType.Off;
                                break;
                            case ActionName.Suspend:
                                result.CurrentState = VirtualMachineStateType.Suspended;
                                break;
                            case ActionName.Pause:
                                result.CurrentState = VirtualMachineStateType.Paused;
                                break;
                        }
                    }
                    break;
            }
            // Runs after the action, so these identifying fields replace any values the manager
            // put in them.
            FetchVMResultDetails(result, actionParameters);
            if (actionParameters.Action.ActionType == ActionName.ChangeSettings)
            {
                // settings is non-null here, because the ChangeSettings branch either filled it or
                // threw. The requested values are echoed back as SprawlData pairs.
                result.SprawlData = settings.Select(s => new KVPair<ResourceType, int>(s.Key, s.Value)).ToArray();
            }
            return result;
        }

        private DsManagementActionJobResult ProcessDSManagementAction(ManagementDSJobDescription actionParameters, IActionsManagement manager)
        {
            DsManagementActionJobResult result = null;
            // A datastore job can only be a file deletion, so its action is always cast to
            // DeleteDatastoreFileAction.
            var deleteFileActionParam = (DeleteDatastoreFileAction)actionParameters.Action;

            result = manager.DeleteDatastoreFile(deleteFileActionParam.FullFilePath, actionParameters.DataCenterMoid);
            // The file and datastore IDs are copied only on success and need a
            // DeleteDataStoreFileActionJobResult from the manager.
            if (result.JobSucceed)
            {
                ((DeleteDataStoreFileActionJobResult)result).FileId = deleteFileActionParam.FileID;
                ((DeleteDataStoreFileActionJobResult)result).DataStoreId = deleteFileActionParam.DataStoreId;
            }
            FetchDatastoreResultDetails(result, actionParameters);
            return result;
        }

        /// <summary>
        /// Used on both the success path and the failure path. It casts the action to VMAction to
        /// get the VM ID and copies the action's auditing properties to the result.
        /// </summary>
        private void FetchVMResultDetails(VmManagementActionJobResult result, ManagementVMJobDescription jobDescription)
        {
            result.VirtualMachineId = ((VMAction)jobDescription.Action).VirtualMachineId;
            result.ActionName = jobDescription.Action.ActionType;
            result.VirtualMachineName = jobDescription.VirtualMachineName;
            result.ManagedObjectType = ManagedObjectType.VirtualMachine;
            result.UserId = jobDescription.UserId;
            result.AuditingProperties = jobDescription.Action.AuditingProperties;
        }

        /// <summary>
        /// Unlike the VM version, this copies no auditing properties and no object ID, only the
        /// datastore name, action, type and user.
        /// </summary>
        private void FetchDatastoreResultDetails(DsManagementActionJobResult result, ManagementDSJobDescription jobDescription)
        {
            result.DataStoreName = jobDescription.DataStoreName;
            result.ActionName = jobDescription.Action.ActionType;
            result.ManagedObjectType = ManagedObjectType.Datastore;
            result.UserId = jobDescription.UserId;
        }
    }
}
