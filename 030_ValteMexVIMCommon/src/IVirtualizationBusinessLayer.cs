/*
 * Declares the WCF service contract named VirtualizationBusinessLayer. Through it, clients
 * schedule VMware probe and credential-test jobs, manage VMware credentials, polling settings and
 * thresholds, drive Virtual Manager synchronization, and run management-action jobs and batches.
 * Every operation is serialized with NetDataContractFormat and declares at least one fault
 * contract, so service errors reach callers as typed faults. Long-running work is split across
 * calls: scheduling operations return a Guid, and separate status, result and progress operations
 * take a Guid to look that work up. Clients bind by each OperationContract Name, not the C# method
 * name, and the two differ in places.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ValteMex.Batching.Contract;
using ValteMex.Batching.Contract.Models;
using ValteMex.Orion.Core.Common;
using NetDataContractFormatAttribute = ValteMex.JobEngine.NetDataContractFormatAttribute;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.VIM.Common.ManagementActions;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Synchronization;

namespace ValteMex.VIM.Common
{
    /// <summary>
    ///     Interface to the Virtualization Business Layer service.
    /// </summary>
    [ServiceContract(Name = "VirtualizationBusinessLayer",
        Namespace = "http://schemas.vendor.example/2008/Virtualization")]
    public interface IVirtualizationBusinessLayer : IBusinessLayer, IDisposable
    {
        /// <summary>
        /// Schedules a VMware probe for a single node and returns a Guid that identifies the
        /// scheduled work.
        /// </summary>
        [OperationContract(Name = "ScheduleVMwareProbeJob")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        Guid ScheduleVMwareProbeJob(Node node);

        /// <summary>
        /// Batch form for several node ids that also carries a credential id and an explicit
        /// username and password; editingExistingNodes is passed through to the service unchanged.
        /// </summary>
        [OperationContract(Name = "ScheduleVMwareProbeJobs")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        Guid ScheduleVMwareProbeJobs(int[] nodeIds, long credentialId, string username, string password,
            bool editingExistingNodes);

        /// <summary>
        /// Schedules credential-test probes for nodes by id; the returned Guid is the kind of task
        /// id that GetVMwareCredentialsTestProbeJobsResults and GetTaskStatus accept.
        /// </summary>
        [OperationContract(Name = "ScheduleVMwareCredentialsTestProbeJobs")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        Guid ScheduleVMwareCredentialsTestProbeJobs(int[] nodeIds, long credentialId, string username,
            string password, bool updateStatus);

        /// <summary>
        /// Runs the same credential test against raw IP address strings on a chosen engine instead
        /// of node ids; it also declares VirtualizationFaultContract, so callers must handle both
        /// fault types.
        /// </summary>
        [OperationContract(Name = "ScheduleVMwareCredentialsTestProbeIPJobs")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        [FaultContract(typeof(VirtualizationFaultContract))]
        Guid ScheduleVMwareCredentialsTestProbeIPJobs(string[] ipAddresses, int engineId,
            long credentialId, string username, string password);

        /// <summary>
        /// Variant that targets agents identified by Guid on a chosen engine; like the IP variant,
        /// it can fail with either fault contract.
        /// </summary>
        [OperationContract(Name = "ScheduleVMwareCredentialsTestProbeAgentJobs")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        [FaultContract(typeof(VirtualizationFaultContract))]
        Guid ScheduleVMwareCredentialsTestProbeAgentJobs(Guid[] agentAddresses, int engineId,
            long credentialId, string username, string password);

        /// <summary>
        /// Removes VMware polling from every listed node; it returns nothing, so a failure reaches
        /// the caller only as a CoreFaultContract fault.
        /// </summary>
        [OperationContract(Name = "RemoveVMwarePollingFromNodes")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void RemoveVMwarePollingFromNodes(int[] nodeIds);

        /// <summary>
        /// Returns one HostStatus per int key for the credential-test task named by taskId.
        /// </summary>
        [OperationContract(Name = "GetVMwareCredentialsTestProbeJobsResults")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        IDictionary<int, HostStatus> GetVMwareCredentialsTestProbeJobsResults(Guid taskId);

        /// <summary>
        /// Exposed on the wire as "IsTaskFinished" while the C# name is GetTaskStatus; clients
        /// match on the Name string, so changing it breaks existing callers even though the method
        /// name stays the same.
        /// </summary>
        [OperationContract(Name = "IsTaskFinished")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        BusinessLayerTaskStatus GetTaskStatus(Guid taskId);

        /// <summary>
        /// Returns every VMware credential, sorted by the orderBy column in the direction the
        /// ascending flag picks.
        /// </summary>
        [OperationContract(Name = "GetAllVMwareCredentials")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        List<Credential> GetAllVMwareCredentials(string orderBy, bool ascending);

        /// <summary>
        /// Paged variant where offset and lines choose the slice; rows is an out parameter that WCF
        /// carries back in the reply message alongside the list.
        /// </summary>
        [OperationContract(Name = "GetVMwareCredentials")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        List<Credential> GetVMwareCredentials(string orderBy, bool ascending, int offset, int lines, out int rows);

        /// <summary>
        /// Same listing as GetAllVMwareCredentials, but it also includes credentials in the
        /// corrupted category.
        /// </summary>
        [OperationContract(Name = "GetAllVMwareCredentialsCorruptedIncluded")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        List<Credential> GetAllVMwareCredentialsCorruptedIncluded(string orderBy, bool ascending);

        /// <summary>
        /// Paged counterpart of the corrupted-included listing, with the same offset, lines and out
        /// rows parameters.
        /// </summary>
        [OperationContract(Name = "GetVMwareCredentialsCorruptedIncluded")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        List<Credential> GetVMwareCredentialsCorruptedIncluded(string orderBy, bool ascending,
            int offset, int lines, out int rows);

        /// <summary>
        /// Deletes every credential whose id appears in the array.
        /// </summary>
        [OperationContract(Name = "DeleteVMwareCredentials")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void DeleteVMwareCredentials(long[] credentialIDs);

        /// <summary>
        /// Stores a new credential and returns a long, the same type this contract uses for
        /// credentialId parameters.
        /// </summary>
        [OperationContract(Name = "AddVMwareCredential")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        long AddVMwareCredential(Credential credential);

        /// <summary>
        /// Checks a proposed credential name and returns a bool whose meaning the service defines.
        /// </summary>
        [OperationContract(Name = "CheckVMwareCredentialName")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        bool CheckVMwareCredentialName(string credentialName);

        /// <summary>
        /// Updates a stored credential; the changePassword flag travels with it to the service.
        /// </summary>
        [OperationContract(Name = "UpdateVMwareCredential")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void UpdateVMwareCredential(Credential credential, bool changePassword);

        /// <summary>
        /// Assigns the one credential id to each node in nodeIds.
        /// </summary>
        [OperationContract(Name = "AssignVMwareCredential")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void AssignVMwareCredential(int[] nodeIds, long credentialId);

        /// <summary>
        /// Returns the VMware credential id assigned to a single node, as a long.
        /// </summary>
        [OperationContract(Name = "GetVMwareCredentialIdForNode")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        long GetVMwareCredentialIdForNode(int nodeId);

        /// <summary>
        /// Turns Hyper-V polling on or off for all listed nodes according to enable.
        /// </summary>
        [OperationContract(Name = "UpdateHyperVPollingStatus")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void UpdateHyperVPollingStatus(int[] nodeIds, bool enable);

        /// <summary>
        /// VMware counterpart of UpdateHyperVPollingStatus, with the same node array and enable
        /// flag.
        /// </summary>
        [OperationContract(Name = "UpdateVMwarePollingStatus")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void UpdateVMwarePollingStatus(int[] nodeIds, bool enable);

        /// <summary>
        /// The wire name "UpdateVMwarePollingMethod" differs from the C# name
        /// UpdateHostPollingMethod; keep the Name string unchanged so existing clients still bind.
        /// </summary>
        [OperationContract(Name = "UpdateVMwarePollingMethod")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void UpdateHostPollingMethod(int[] nodeIds, HostPollingMethod pollingMethod);

        /// <summary>
        /// Links a node to a VIM entity; type and entityId together identify the target, so an id
        /// is meaningful only with its VimEntityType.
        /// </summary>
        [OperationContract(Name = "AssignNodeToVIMEntity")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void AssignNodeToVIMEntity(int nodeId, VimEntityType type, int entityId);

        /// <summary>
        /// Returns the list of VMware thresholds.
        /// </summary>
        [OperationContract(Name = "GetVMwareThresholds")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        List<Threshold> GetVMwareThresholds();

        /// <summary>
        /// Sends one threshold to be updated and receives a Threshold back from the service.
        /// </summary>
        [OperationContract(Name = "UpdateVMwareThreshold")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        Threshold UpdateVMwareThreshold(Threshold threshold);

        /// <summary>
        /// Receives the information about a finished probe job as a single string; its format is
        /// fixed outside this contract.
        /// </summary>
        [OperationContract(Name = "ProcessFinishedProbeJobResults")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void ProcessFinishedProbeJobResults(string finishedJobInfo);

        /// <summary>
        /// Failure counterpart of ProcessFinishedProbeJobResults, taking the same kind of string.
        /// </summary>
        [OperationContract(Name = "ProcessFailedProbeJobResults")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void ProcessFailedProbeJobResults(string finishedJobInfo);

        /// <summary>
        /// Returns the number of managed entities as an int.
        /// </summary>
        [OperationContract(Name = "GetTotalCountOfManagedEntities")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        int GetTotalCountOfManagedEntities();

        /// <summary>
        /// defaultValue is optional only for C# callers compiled against this interface; the
        /// compiler inserts null at the call site, and the value is always sent on the wire.
        /// </summary>
        [OperationContract(Name = "GetWebUserPermission")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        string GetWebUserPermission(string accountId, string permissionName, string defaultValue = null);

        /// <summary>
        /// Stores a permission value for an account and returns an int result from the service.
        /// </summary>
        [OperationContract(Name = "SetWebUserPermission")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        int SetWebUserPermission(string accountId, string permissionName, string permissionValue);

        // ------------------------------- VMware/Virtual Manager sync actions -------------------------------
        [OperationContract(Name = "GetDataSourceDifferences")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        List<DataSourceDiff> GetDataSourceDifferences();

        /// <summary>
        /// Takes DataSourceDiff items, the type GetDataSourceDifferences returns;
        /// excludedSyncActions defaults to null at the C# call site and is then sent as null.
        /// </summary>
        [OperationContract(Name = "GetDataSourceDiffSyncExceptions")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        List<SyncException> GetDataSourceDiffSyncExceptions(IEnumerable<DataSourceDiff> diffs,
            IEnumerable<SyncAction> excludedSyncActions = null);

        /// <summary>
        /// Takes both the diffs and the SyncException list, the type
        /// GetDataSourceDiffSyncExceptions returns, plus optional excluded actions, and returns an
        /// int count.
        /// </summary>
        [OperationContract(Name = "GetLicenseNeededCount")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        int GetLicenseNeededCount(IEnumerable<DataSourceDiff> diffs, IEnumerable<SyncException> syncExceptions,
            IEnumerable<SyncAction> excludedSyncActions = null);

        /// <summary>
        /// Returns the number of available licenses as an int.
        /// </summary>
        [OperationContract(Name = "GetAvailableLicenses")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        int GetAvailableLicenses();

        /// <summary>
        /// Fetches one credential by its long id.
        /// </summary>
        [OperationContract(Name = "GetVimCredential")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        Credential GetVimCredential(long credentialId);

        /// <summary>
        /// Takes no arguments and returns nothing; the only feedback to the caller is a
        /// CoreFaultContract fault.
        /// </summary>
        [OperationContract(Name = "ForceVManSyncVerification")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void ForceVManSyncVerification();

        /// <summary>
        /// Also takes no arguments and returns nothing, so its outcome is not visible to the caller
        /// except through faults.
        /// </summary>
        [OperationContract(Name = "VerifyVManSynchronization")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void VerifyVManSynchronization();

        /// <summary>
        /// Enables the Virtual Manager integration; it is paired with DisableVManIntegration below.
        /// </summary>
        [OperationContract(Name = "EnableVManIntegration")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void EnableVManIntegration();

        /// <summary>
        /// Disables the Virtual Manager integration turned on by EnableVManIntegration.
        /// </summary>
        [OperationContract(Name = "DisableVManIntegration")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void DisableVManIntegration();

        /// <summary>
        /// Schedules the chosen sync actions against the given diffs and returns a Guid of the kind
        /// GetProgress accepts as taskId.
        /// </summary>
        [OperationContract(Name = "ScheduleSyncActions")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        Guid ScheduleSyncActions(IEnumerable<SyncAction> syncActions, IEnumerable<DataSourceDiff> diffs);

        /// <summary>
        /// Returns SyncActionResult entries for a task; lastChange is a nullable DateTime, so a
        /// caller may send no timestamp at all.
        /// </summary>
        [OperationContract(Name = "GetProgress")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        List<SyncActionResult> GetProgress(Guid taskId, DateTime? lastChange);

        /// <summary>
        /// Reports as a bool whether identity mapping has finished.
        /// </summary>
        [OperationContract(Name = "HasIdentityMappingFinished")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        bool HasIdentityMappingFinished();

        /// <summary>
        /// Imports an evaluation license and returns a bool result.
        /// </summary>
        [OperationContract(Name = "ImportEvalLicense")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        bool ImportEvalLicense();

        // ------------------------------- Management actions -------------------------------
        /// <summary>
        /// This operation schedules a job for migration or cloning of virtual machine action.
        /// </summary>
        /// <param name="action"> Management Action </param>
        [OperationContract(Name = "ScheduleManagementActionsJobs")]
        [NetDataContractFormat]
        [FaultContract(typeof(VirtualizationFaultContract))]
        Guid ScheduleManagementActionsJobs(ManagementAction action, string userId);

        /// <summary>
        /// This operation resume a job for migration or cloning of virtual machine action.
        /// </summary>
        /// <param name="action"> Management Action </param>
        [OperationContract(Name = "ResumeManagementActionJob")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        Guid ResumeManagementActionJob(ManagementAction action, string userId);

        /// <summary>
        /// This operation updates a job ID for management action.
        /// <param name="jobId"> Job ID connected with management action </param>
        /// <param name="actionId"> Management Action </param>
        /// </summary>
        [OperationContract(Name = "UpdateManagementActionJob")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void UpdateManagementActionJob(Guid actionId, string jobId);

        /// <summary>
        /// This operation deletes a job ID for management action.
        /// <param name="actionId"> Management Action </param>
        /// </summary>
        [OperationContract(Name = "DeleteManagementActionJob")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void DeleteManagementActionJob(Guid actionId);

        /// <summary>
        /// This operation cancels management action execution.
        /// </summary>
        /// <param name="jobId"> Management Action id</param>
        [OperationContract(Name = "CancelAction")]
        [NetDataContractFormat]
        [FaultContract(typeof(VirtualizationFaultContract))]
        void CancelAction(Guid jobId);

        /// <summary>
        /// Returns results of management action job defined with task Guid.
        /// </summary>
        /// <param name="taskId"> a task ID</param>
        [OperationContract(Name = "GetManagementActionsJobResults")]
        [NetDataContractFormat]
        [FaultContract(typeof(VirtualizationFaultContract))]
        BatchResult GetManagementActionsJobResults(Guid taskId);

        /// <summary>
        /// Creates management action batch
        /// </summary>
        /// <param name="config"> a batch configuration </param>
        [OperationContract(Name = "CreateBatch")]
        [NetDataContractFormat]
        [FaultContract(typeof(VirtualizationFaultContract))]
        Guid CreateBatch(BatchConfig config);

        /// <summary>
        /// Returns a batch result
        /// </summary>
        /// <param name="batchId"> a batch identifier </param>
        [OperationContract(Name = "GetBatchResult")]
        [NetDataContractFormat]
        [FaultContract(typeof(VirtualizationFaultContract))]
        BatchResult GetBatchResult(Guid batchId);

        /// <summary>
        /// Validates actions against Virtual Center (for examples, check if the specified
        /// VM holds unique path, UUID or Location)
        /// </summary>
        /// <param name="actions"> list of actions </param>
        /// <param name="userId"> user ID </param>
        [OperationContract(Name = "ValidateActions")]
        [NetDataContractFormat]
        [FaultContract(typeof(VirtualizationFaultContract))]
        ActionValidationResultAggregate ValidateActions(IEnumerable<IAction> actions, string userId);

        /// <summary>
        /// Determines if there are any active VIM license
        /// </summary>
        [OperationContract(Name = "IsVimLicensed")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        bool IsVimLicensed();

        /// <summary>
        /// Gets masterslave license info
        /// </summary>
        [OperationContract(Name = "GetMasterSlaveLicense")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        MasterSlaveLicense GetMasterSlaveLicense();
        
        /// <summary>
        /// Checks the Virtual Manager integration; it returns nothing, so any problem surfaces to
        /// the caller only as a CoreFaultContract fault.
        /// </summary>
        [OperationContract(Name = "CheckVManIntegration")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void CheckVManIntegration();        

        /// <summary>
        /// Takes no arguments and asks the service to refresh credential notifications.
        /// </summary>
        [OperationContract(Name = "UpdateCredentialsNotifications")]
        [NetDataContractFormat]
        [FaultContract(typeof(CoreFaultContract))]
        void UpdateCredentialsNotifications();
    }
}
