/*
 * Wraps a cloud monitoring business layer so that each call is forwarded to the BusinessLayer
 * property. Any exception is first given to an error handler and then rethrown unchanged. A proxy
 * is built in one of two modes. In non-pooled mode it wraps a WCF channel that must already be
 * open, and Dispose shuts that channel down. In pooled mode it wraps another business layer object
 * together with the host, port, binding and fallback flag to use, and Dispose leaves that object
 * alone. When no handler is given, a default handler logs the error.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Common.CloudMonitoring
{
    /// <summary>
    /// Proxy for VirtualizationCloudMonitoringBusinessLayer.
    /// </summary>
    public class VirtualizationCloudMonitoringBusinessLayerProxy : IVirtualizationCloudMonitoringBusinessLayer, IBusinessLayerProxy<IVirtualizationCloudMonitoringBusinessLayer>
    {
        #region Private variables

        private static readonly Log Log = new Log();

        /// <summary>
        /// Used by every instance that gets no handler. It only logs; the calling method then
        /// rethrows.
        /// </summary>
        private static readonly HandleBusinessLayerException DefaultExceptionDelegate = ex => Log.Error("Error occured when working with VIM CloudMonitoring business layer.", ex);

        /// <summary>
        /// Never null after construction, because the private constructor puts the default in place
        /// of null.
        /// </summary>
        private readonly HandleBusinessLayerException _exceptionDelegate;

        /// <summary>
        /// Set once by the constructor and read only by Dispose.
        /// </summary>
        private readonly BusinessLayerProxyType _proxyType;

        #endregion
        #region Properties

        /// <summary>
        /// The setter is public, so later calls go to whatever object was assigned last.
        /// </summary>
        public IVirtualizationCloudMonitoringBusinessLayer BusinessLayer { get; set; }

        /// <summary>
        /// Only the pooled constructor sets this, so a non-pooled proxy always reports false.
        /// </summary>
        public bool FallbackToAny { get; private set; }

        public IBindingConfigurationElement BindingConfiguration { get; set; }

        /// <summary>
        /// Host, Port and BindingConfiguration are set by the pooled constructor; the non-pooled
        /// one leaves them null.
        /// </summary>
        public string Host { get; set; }

        public string Port { get; set; }

        #endregion

        #region .ctor

        /// <summary>
        /// Shared constructor: the public constructors pass their mode here and add their own
        /// checks or fields.
        /// </summary>
        private VirtualizationCloudMonitoringBusinessLayerProxy(IVirtualizationCloudMonitoringBusinessLayer businessLayer, BusinessLayerProxyType proxyType, HandleBusinessLayerException exceptionDelegate = null)
        {
            BusinessLayer = businessLayer;
            // A null delegate falls back to the default logging handler.
            _exceptionDelegate = exceptionDelegate ?? DefaultExceptionDelegate;
            _proxyType = proxyType;
        }

        public VirtualizationCloudMonitoringBusinessLayerProxy(IVirtualizationCloudMonitoringBusinessLayer businessLayerChannel, HandleBusinessLayerException exceptionDelegate = null)
            : this(businessLayerChannel, BusinessLayerProxyType.NoPool, exceptionDelegate)
        {
            // This check runs after the chained constructor has already stored the value, but it
            // still throws before the object is returned.
            if (businessLayerChannel == null)
            {
                throw new ArgumentNullException("businessLayerChannel");
            }

            // The channel is read as a WCF IClientChannel so that its communication state can be
            // checked.
            IClientChannel clientChannel = businessLayerChannel as IClientChannel;
            
            // Any state other than Opened, such as Created, Faulted or Closed, throws
            // ArgumentException.
            if (clientChannel.State != CommunicationState.Opened)
            {
                throw new ArgumentException("Incorrect communication channel state.", "businessLayerChannel");
            }
        }

        /// <summary>
        /// Pooled mode performs no null or state check on the business layer object it receives.
        /// </summary>
        public VirtualizationCloudMonitoringBusinessLayerProxy(IVirtualizationCloudMonitoringBusinessLayer businessLayerChannel,
            HandleBusinessLayerException exceptionDelegate, string host, string port, IBindingConfigurationElement bindingConfiguration, bool fallbackToAny)
            :this(businessLayerChannel, BusinessLayerProxyType.Pool, exceptionDelegate)
        {
            Host = host;
            Port = port;
            BindingConfiguration = bindingConfiguration;
            FallbackToAny = fallbackToAny;
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Only a non-pooled proxy shuts down its channel; for a pooled proxy, Dispose does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (_proxyType == BusinessLayerProxyType.NoPool)
            {
                MessageUtilities.ShutdownCommunicationObject((ICommunicationObject)BusinessLayer);
            }
        }

        #endregion

        public CloudInstancesResult GetCloudInstances(AwsCredentials credentials)
        {
            try
            {
                return BusinessLayer.GetCloudInstances(credentials);
            }
            catch (Exception ex)
            {
                // The handler sees the exception first. The bare throw then rethrows the same
                // exception with its stack trace intact, so callers still see the failure. Every
                // method below follows the same pattern.
                _exceptionDelegate(ex);
                throw;
            }
        }

        public void AddCloudInstances(int cloudAccountId, List<AwsCloudInstance> cloudInstances)
        {
            try
            {
                // Void calls follow the same pattern; nothing is returned either on success or on
                // failure.
                BusinessLayer.AddCloudInstances(cloudAccountId, cloudInstances);
            }
            catch (Exception ex)
            {
                _exceptionDelegate(ex);
                throw;
            }
        }

        public CloudInstancesResult GetAllCloudInstances(AwsCredentials credentials)
        {
            try
            {
                return BusinessLayer.GetAllCloudInstances(credentials);
            }
            catch (Exception ex)
            {
                _exceptionDelegate(ex);
                throw;
            }
        }

        public CloudInstancesResult GetInstancesForCloudAccount(int cloudAccountId, bool cloudAccountAutoMonitoring, AwsCredentials awsCredentials)
        {
            try
            {
                return BusinessLayer.GetInstancesForCloudAccount(cloudAccountId, cloudAccountAutoMonitoring, awsCredentials);
            }
            catch (Exception ex)
            {
                _exceptionDelegate(ex);
                throw;
            }
        }

        public CloudInstancesResult GetInstancesForCloudAccountDbOnly(int cloudAccountId)
        {
            try
            {
                return BusinessLayer.GetInstancesForCloudAccountDbOnly(cloudAccountId);
            }
            catch (Exception ex)
            {
                _exceptionDelegate(ex);
                throw;
            }
        }

        public void UpdateCloudInstances(int cloudAccountId, List<AwsCloudInstance> cloudInstancesFromClient, List<AwsCloudInstance> cloudInstancesFromAws)
        {
            try
            {
                // Both lists are forwarded in the order received: the client's instances first,
                // then those from AWS.
                BusinessLayer.UpdateCloudInstances(cloudAccountId, cloudInstancesFromClient, cloudInstancesFromAws);
            }
            catch (Exception ex)
            {
                _exceptionDelegate(ex);
                throw;
            }
        }

        /// <summary>
        /// Removes CloudInstances that are not managed and not monitored.
        /// </summary>
        /// <param name="cloudInstancesFromClient">List of CloudInstances to be removed from database.</param>
        public CloudInstancesResult RemoveNotManagedAndMonitoredCloudInstances(List<AwsCloudInstance> cloudInstancesFromClient)
        {
            try
            {
                return BusinessLayer.RemoveNotManagedAndMonitoredCloudInstances(cloudInstancesFromClient);
            }
            catch (Exception ex)
            {
                _exceptionDelegate(ex);
                throw;
            }
        }

        public ManagementActionResult ExecuteManagementAction(CloudInstanceManagementAction action, int virtualMachineId, string username)
        {
            try
            {
                // The action, machine ID and username are forwarded unchanged; the result comes
                // straight from the business layer.
                return BusinessLayer.ExecuteManagementAction(action, virtualMachineId, username);
            }
            catch (Exception ex)
            {
                _exceptionDelegate(ex);
                throw;
            }
        }

        public ManagementActionResult ExecuteManagementActionForInstance(CloudInstanceManagementAction action, CloudInstance instance, string username)
        {
            try
            {
                return BusinessLayer.ExecuteManagementActionForInstance(action, instance, username);
            }
            catch (Exception ex)
            {
                _exceptionDelegate(ex);
                throw;
            }
        }

        public CloudAccount GetCloudAccount(int cloudAccountId)
        {
            try
            {
                return BusinessLayer.GetCloudAccount(cloudAccountId);
            }
            catch (Exception ex)
            {
                _exceptionDelegate(ex);
                throw;
            }
        }
    }
}
