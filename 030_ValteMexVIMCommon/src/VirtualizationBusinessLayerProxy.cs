/*
 * Wraps an IVirtualizationBusinessLayer and forwards each call to it unchanged. Every forwarded
 * call that throws passes the exception to an exception delegate, which by default logs it, and
 * then rethrows it. The one exception to this is ScheduleVMwareCredentialsTestProbeJobs, which
 * turns a license exception into a typed fault. One public constructor takes an already opened
 * channel and marks the proxy as unpooled, so Dispose shuts that channel down. The other marks it
 * as pooled, stores host, port, binding and fallback settings, and Dispose then leaves the channel
 * alone.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using ValteMex.Batching.Contract;
using ValteMex.Batching.Contract.Models;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.VIM.Common.ManagementActions;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Synchronization;
using ValteMex.VIM.Strings;

namespace ValteMex.VIM.Common
{
	public class VirtualizationBusinessLayerProxy : IVirtualizationBusinessLayer, IBusinessLayer, IDisposable, IBusinessLayerProxy<IVirtualizationBusinessLayer>
	{
		private static readonly Log Log = new Log();

		/// <summary>
		/// The delegate used when a caller supplies none. It logs the exception, and the calling
		/// method still rethrows it afterwards.
		/// </summary>
		private static readonly HandleBusinessLayerException DefaultExceptionDelegate =
			exception => Log.Error("Error occured when working with VIM business layer.", exception);

		/// <summary>
		/// Always non-null after construction, because the private constructor substitutes the
		/// default delegate when it is given null.
		/// </summary>
		private readonly HandleBusinessLayerException _exceptionDelegate;
		/// <summary>
		/// Decides whether Dispose closes BusinessLayer. Only NoPool proxies do, because the proxy
		/// owns their channel.
		/// </summary>
		private readonly BusinessLayerProxyType _proxyType;

		/// <summary>
		/// Public and settable, so the target can be replaced after construction. Each method reads
		/// it at call time.
		/// </summary>
		public IVirtualizationBusinessLayer BusinessLayer { get; set; }

		public IBindingConfigurationElement BindingConfiguration { get; set; }

		public string Host { get; set; }

		public string Port { get; set; }

		/// <summary>
		/// Set only by the pooled constructor. For the channel constructor it stays false.
		/// </summary>
		public bool FallbackToAny { get; private set; }

		/// <summary>
		/// Both public constructors funnel through here so that the target, the delegate fallback
		/// and the proxy type are set in one place.
		/// </summary>
		private VirtualizationBusinessLayerProxy(IVirtualizationBusinessLayer businessLayer,
			BusinessLayerProxyType proxyType,
			HandleBusinessLayerException exceptionDelegate = null)
		{
			BusinessLayer = businessLayer;
			_exceptionDelegate = exceptionDelegate ?? DefaultExceptionDelegate;
			_proxyType = proxyType;
		}

		/// <summary>
		/// Wraps a caller-opened channel that this proxy takes ownership of and closes in Dispose.
		/// </summary>
		public VirtualizationBusinessLayerProxy(IVirtualizationBusinessLayer businessLayerChannel,
			HandleBusinessLayerException exceptionDelegate = null)
			: this(businessLayerChannel, BusinessLayerProxyType.NoPool, exceptionDelegate)
		{
			if (businessLayerChannel == null)
				throw new ArgumentNullException("businessLayerChannel");

			var channel = businessLayerChannel as IClientChannel;
			// The channel must already be open, because the proxy never opens it. Any other state
			// is rejected before the object can be used.
			if (channel.State != CommunicationState.Opened)
				throw new ArgumentException("Incorrect communication channel state.", "businessLayerChannel");

		}

		/// <summary>
		/// Pooled variant with no null or state checks on the channel. The host, port, binding and
		/// fallback values are stored for whoever reads them later.
		/// </summary>
		public VirtualizationBusinessLayerProxy(IVirtualizationBusinessLayer businessLayerChannel,
			HandleBusinessLayerException exceptionDelegate, string host, string port,
			IBindingConfigurationElement bindingConfiguration, bool fallbackToAny)
			: this(businessLayerChannel, BusinessLayerProxyType.Pool, exceptionDelegate)
		{
			this.Host = host;
			this.Port = port;
			this.BindingConfiguration = bindingConfiguration;
			this.FallbackToAny = fallbackToAny;
		}

		public void Dispose()
		{
			// Pooled proxies skip shutdown, so a pooled channel stays usable after this wrapper is
			// disposed.
			if (_proxyType == BusinessLayerProxyType.NoPool)
			{
				MessageUtilities.ShutdownCommunicationObject((ICommunicationObject)BusinessLayer);
			}
		}

		/// <summary>
		/// The inner call assigns rows. If it throws, the exception propagates and the caller never
		/// sees a value.
		/// </summary>
		public List<Credential> GetVMwareCredentials(string orderBy, bool ascending, int offset, int lines, out int rows)
		{
			try
			{
				return BusinessLayer.GetVMwareCredentials(orderBy, ascending, offset, lines, out rows);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				// A bare throw keeps the original stack trace, so the delegate observes the error
				// without swallowing or replacing it.
				throw;
			}
		}

		public List<Credential> GetVMwareCredentialsCorruptedIncluded(string orderBy, bool ascending, int offset, int lines, out int rows)
		{
			try
			{
				return BusinessLayer.GetVMwareCredentialsCorruptedIncluded(orderBy, ascending, offset, lines, out rows);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public List<Credential> GetAllVMwareCredentials(string orderBy, bool ascending)
		{
			try
			{
				return BusinessLayer.GetAllVMwareCredentials(orderBy, ascending);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public List<Credential> GetAllVMwareCredentialsCorruptedIncluded(string orderBy, bool ascending)
		{
			try
			{
				return BusinessLayer.GetAllVMwareCredentialsCorruptedIncluded(orderBy, ascending);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		/// <summary>
		/// The ID array goes through as given, and the inner layer decides what null or empty input
		/// means.
		/// </summary>
		public void DeleteVMwareCredentials(long[] credentialIDs)
		{
			try
			{
				BusinessLayer.DeleteVMwareCredentials(credentialIDs);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public bool CheckVMwareCredentialName(string credentialName)
		{
			try
			{
				return BusinessLayer.CheckVMwareCredentialName(credentialName);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public long AddVMwareCredential(Credential credential)
		{
			try
			{
				return BusinessLayer.AddVMwareCredential(credential);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void UpdateVMwareCredential(Credential credential, bool changePassword)
		{
			try
			{
				BusinessLayer.UpdateVMwareCredential(credential, changePassword);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void AssignVMwareCredential(int[] nodeIds, long credentialID)
		{
			try
			{
				// Node IDs are int and the credential ID is long, matching what
				// AddVMwareCredential returns.
				BusinessLayer.AssignVMwareCredential(nodeIds, credentialID);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public long GetVMwareCredentialIdForNode(int nodeId)
		{
			try
			{
				return BusinessLayer.GetVMwareCredentialIdForNode(nodeId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Guid ScheduleManagementActionsJobs(ManagementAction action, string userID)
		{
			try
			{
				// Returns the inner layer's Guid as is, with no check here for Guid.Empty.
				return BusinessLayer.ScheduleManagementActionsJobs(action, userID);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Guid ResumeManagementActionJob(ManagementAction action, string userId)
		{
			try
			{
				return BusinessLayer.ResumeManagementActionJob(action, userId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void UpdateManagementActionJob(Guid actionId, string jobId)
		{
			try
			{
				BusinessLayer.UpdateManagementActionJob(actionId, jobId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void DeleteManagementActionJob(Guid actionId)
		{
			try
			{
				BusinessLayer.DeleteManagementActionJob(actionId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void CancelAction(Guid jobId)
		{
			try
			{
				BusinessLayer.CancelAction(jobId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Guid ScheduleVMwareProbeJob(Node node)
		{
			try
			{
				return BusinessLayer.ScheduleVMwareProbeJob(node);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Guid ScheduleVMwareProbeJobs(int[] nodeIds, long credentialId, string username, string password, bool editingExistingNodes)
		{
			try
			{
				// Username and password pass through as plain strings. This proxy does not log
				// them; only a thrown exception reaches the delegate.
				return BusinessLayer.ScheduleVMwareProbeJobs(nodeIds, credentialId, username, password, editingExistingNodes);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Guid ScheduleVMwareCredentialsTestProbeJobs(int[] nodeIds, long credentialId, string username, string password,
			bool updateStatus)
		{
			try
			{
				return BusinessLayer.ScheduleVMwareCredentialsTestProbeJobs(nodeIds, credentialId, username, password,
					updateStatus);
			}
			catch (ModuleLicenseException ex)
			{
				// A license failure skips the delegate and is rethrown as a fault carrying the
				// License fault type and a resource message. Any other exception falls through to
				// the general handler below.
				throw MessageHelper.NewFaultException<VirtualizationFaultContract>(ex, VirtualizationFaultType.License, Resources.VIMLIBCODE_PS0_3);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Guid ScheduleVMwareCredentialsTestProbeIPJobs(string[] ipAddresses, int engineID, long credentialId,
			string username, string password)
		{
			try
			{
				return BusinessLayer.ScheduleVMwareCredentialsTestProbeIPJobs(ipAddresses, engineID, credentialId,
					username, password);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Guid ScheduleVMwareCredentialsTestProbeAgentJobs(Guid[] agentAddresses, int engineID, long credentialId,
			string username, string password)
		{
			try
			{
				return BusinessLayer.ScheduleVMwareCredentialsTestProbeAgentJobs(agentAddresses, engineID, credentialId,
					username, password);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void RemoveVMwarePollingFromNodes(int[] nodeIds)
		{
			try
			{
				BusinessLayer.RemoveVMwarePollingFromNodes(nodeIds);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public IDictionary<int, HostStatus> GetVMwareCredentialsTestProbeJobsResults(Guid taskId)
		{
			try
			{
				// The dictionary is returned directly from the inner layer, not copied.
				return BusinessLayer.GetVMwareCredentialsTestProbeJobsResults(taskId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public BatchResult GetManagementActionsJobResults(Guid taskId)
		{
			try
			{
				return BusinessLayer.GetManagementActionsJobResults(taskId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public BusinessLayerTaskStatus GetTaskStatus(Guid taskId)
		{
			try
			{
				return BusinessLayer.GetTaskStatus(taskId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void UpdateHyperVPollingStatus(int[] nodeIds, bool enable)
		{
			try
			{
				BusinessLayer.UpdateHyperVPollingStatus(nodeIds, enable);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void UpdateVMwarePollingStatus(int[] nodeIds, bool enable)
		{
			try
			{
				BusinessLayer.UpdateVMwarePollingStatus(nodeIds, enable);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void UpdateHostPollingMethod(int[] nodeIds, HostPollingMethod pollingMethod)
		{
			try
			{
				BusinessLayer.UpdateHostPollingMethod(nodeIds, pollingMethod);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void AssignNodeToVIMEntity(int nodeId, VimEntityType type, int entityId)
		{
			try
			{
				BusinessLayer.AssignNodeToVIMEntity(nodeId, type, entityId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Threshold UpdateVMwareThreshold(Threshold threshold)
		{
			try
			{
				return BusinessLayer.UpdateVMwareThreshold(threshold);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public List<Threshold> GetVMwareThresholds()
		{
			try
			{
				return BusinessLayer.GetVMwareThresholds();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void ProcessFinishedProbeJobResults(string finishedJobInfo)
		{
			try
			{
				// The job info string is forwarded without parsing. Its format is whatever the
				// inner layer expects.
				BusinessLayer.ProcessFinishedProbeJobResults(finishedJobInfo);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void ProcessFailedProbeJobResults(string finishedJobInfo)
		{
			try
			{
				BusinessLayer.ProcessFailedProbeJobResults(finishedJobInfo);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public int GetTotalCountOfManagedEntities()
		{
			try
			{
				return BusinessLayer.GetTotalCountOfManagedEntities();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		/// <summary>
		/// Optional-argument defaults bind to the static type at compile time, so calls through
		/// this class pass null even if the interface declares a different default.
		/// </summary>
		public string GetWebUserPermission(string accountId, string permissionName, string defaultValue = null)
		{
			try
			{
				return BusinessLayer.GetWebUserPermission(accountId, permissionName, defaultValue);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public int SetWebUserPermission(string accountId, string permissionName, string permissionValue)
		{
			try
			{
				return BusinessLayer.SetWebUserPermission(accountId, permissionName, permissionValue);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public List<DataSourceDiff> GetDataSourceDifferences()
		{
			try
			{
				return BusinessLayer.GetDataSourceDifferences();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		/// <summary>
		/// When callers omit excludedSyncActions through this class, null is passed on to the inner
		/// layer.
		/// </summary>
		public List<SyncException> GetDataSourceDiffSyncExceptions(IEnumerable<DataSourceDiff> diffs, IEnumerable<SyncAction> excludedSyncActions = null)
		{
			try
			{
				return BusinessLayer.GetDataSourceDiffSyncExceptions(diffs, excludedSyncActions);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public int GetLicenseNeededCount(IEnumerable<DataSourceDiff> diffs, IEnumerable<SyncException> syncExceptions, IEnumerable<SyncAction> excludedSyncActions = null)
		{
			try
			{
				// Both sequences are handed over as is. If they are lazy, they are enumerated by
				// the inner layer inside this try block, so an enumeration error also reaches the
				// delegate.
				return BusinessLayer.GetLicenseNeededCount(diffs, syncExceptions, excludedSyncActions);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public int GetAvailableLicenses()
		{
			try
			{
				return BusinessLayer.GetAvailableLicenses();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Credential GetVimCredential(long credentialId)
		{
			try
			{
				return BusinessLayer.GetVimCredential(credentialId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void EnableVManIntegration()
		{
			try
			{
				BusinessLayer.EnableVManIntegration();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void DisableVManIntegration()
		{
			try
			{
				BusinessLayer.DisableVManIntegration();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void ForceVManSyncVerification()
		{
			try
			{
				BusinessLayer.ForceVManSyncVerification();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void VerifyVManSynchronization()
		{
			try
			{
				BusinessLayer.VerifyVManSynchronization();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Guid ScheduleSyncActions(IEnumerable<SyncAction> syncActions, IEnumerable<DataSourceDiff> diffs)
		{
			try
			{
				return BusinessLayer.ScheduleSyncActions(syncActions, diffs);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public List<SyncActionResult> GetProgress(Guid taskId, DateTime? lastChange)
		{
			try
			{
				// A null lastChange is passed through unchanged.
				return BusinessLayer.GetProgress(taskId, lastChange);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public bool HasIdentityMappingFinished()
		{
			try
			{
				return BusinessLayer.HasIdentityMappingFinished();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public bool IsVimLicensed()
		{
			try
			{
				return BusinessLayer.IsVimLicensed();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public MasterSlaveLicense GetMasterSlaveLicense()
		{
			try
			{
				return BusinessLayer.GetMasterSlaveLicense();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void CheckVManIntegration()
		{
			try
			{
				BusinessLayer.CheckVManIntegration();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public bool ImportEvalLicense()
		{
			try
			{
				return BusinessLayer.ImportEvalLicense();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public void UpdateCredentialsNotifications()
		{
			try
			{
				BusinessLayer.UpdateCredentialsNotifications();
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public Guid CreateBatch(BatchConfig config)
		{
			try
			{
				return BusinessLayer.CreateBatch(config);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public BatchResult GetBatchResult(Guid batchId)
		{
			try
			{
				return BusinessLayer.GetBatchResult(batchId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}

		public ActionValidationResultAggregate ValidateActions(IEnumerable<IAction> actions, string userId)
		{
			try
			{
				// The actions sequence is enumerated, if at all, by the inner call, so an
				// exception it raises is still routed through the delegate before rethrowing.
				return BusinessLayer.ValidateActions(actions, userId);
			}
			catch (Exception ex)
			{
				_exceptionDelegate(ex);
				throw;
			}
		}
	}
}
