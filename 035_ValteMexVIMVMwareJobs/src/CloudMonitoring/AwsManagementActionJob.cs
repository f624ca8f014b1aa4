/*
 * Runs one state-changing action (start, stop, forced stop, reboot or terminate) on a single AWS
 * instance in one region. Execute builds client settings from the container's AWS credentials and
 * the proxy, then opens a disposable VM client from the factory. It dispatches on the action and
 * turns the first returned state change into a result with the previous and current state. Every
 * exception is logged and turned into a failed result whose message is trimmed by GetErrorMessage.
 */
namespace ValteMex.VIM.VMware.Jobs.CloudMonitoring
{
    using System;
    using System.Collections.Generic;

    using ValteMex.CloudMonitoring.Aws;
    using ValteMex.Logging;
    using ValteMex.VIM.Common.CloudMonitoring;
    using ValteMex.VIM.Common.Helpers;
    using ValteMex.VIM.Common.Models;
    using ValteMex.VIM.Common.Models.CloudMonitoring;
    using ValteMex.VIM.VMware.Jobs.OneTimeJobs;

    public class AwsManagementActionJob : OneTimeJobBase<ManagementActionJobResult, OneTimeManagementActionJobParameters>
    {
        private static readonly Log Logger = new Log();

        private readonly IAmazonClientFactory _amazonClientFactory;

        public AwsManagementActionJob() : this(new AmazonClientFactory())
        {
        }

        internal AwsManagementActionJob(IAmazonClientFactory amazonClientFactory)
        {
            _amazonClientFactory = amazonClientFactory;
        }

        public override ManagementActionJobResult Execute(CredentialsContainer credentialsContainer, OneTimeManagementActionJobParameters parameters)
        {
            try
            {
                // The container's Credentials must be AWS credentials; any other credential type
                // makes this cast throw, which the catch below turns into a failed result.
                AwsClientSettings clientSettings = new AwsClientSettings((ValteMex.CloudMonitoring.Contract.Credentials.AwsCredentials)credentialsContainer.Credentials)
                {
                    Proxy = parameters.Proxy
                };

                // The using block disposes the client whether the action returns or throws.
                using (IAwsVirtualMachinesClient vmClient = this._amazonClientFactory.CreateAwsVirtualMachinesClient(clientSettings, parameters.Region, null))
                {
                    IList<AwsInstanceStateChange> stateChanges;
                    // Each action wraps the single instance id in a one-element list. Stop and
                    // StopForce differ only in the boolean passed to StopInstances, which is true
                    // for the forced case. An action value outside these five throws
                    // NotImplementedException, which also ends as a failed result.
                    switch (parameters.Action)
                    {
                        case CloudInstanceStateManagementAction.Start:
                            stateChanges = vmClient.StartInstances(new List<string> { parameters.InstanceId });
                            break;
                        case CloudInstanceStateManagementAction.Stop:
                            stateChanges = vmClient.StopInstances(new List<string> { parameters.InstanceId }, false);
                            break;
                        case CloudInstanceStateManagementAction.StopForce:
                            stateChanges = vmClient.StopInstances(new List<string> { parameters.InstanceId }, true);
                            break;
                        case CloudInstanceStateManagementAction.Restart:
                            stateChanges = vmClient.RebootInstances(new List<string> { parameters.InstanceId });
                            break;
                        case CloudInstanceStateManagementAction.Terminate:
                            stateChanges = vmClient.TerminateInstances(new List<string> { parameters.InstanceId });
                            break;
                        default:
                            throw new NotImplementedException();
                    }

                    // Success needs a non-empty list whose first entry names the requested
                    // instance, compared ignoring case; only that first entry is read.
                    if (stateChanges != null && stateChanges.Count > 0 && stateChanges[0].InstanceId.Equals(parameters.InstanceId, StringComparison.OrdinalIgnoreCase))
                    {
                        // Both states are converted through their integer values, with
                        // CloudInstanceState.Unknown passed as the fallback value.
                        return new ManagementActionJobResult
                        {
                            Success = true,
                            ErrorMessage = String.Empty,
                            InstanceId = stateChanges[0].InstanceId,
                            CurrentState = EnumHelper.GetEnumValue((Int32)stateChanges[0].CurrentState, CloudInstanceState.Unknown),
                            PreviousState = EnumHelper.GetEnumValue((Int32)stateChanges[0].PreviousState, CloudInstanceState.Unknown)
                        };
                    }
                    return new ManagementActionJobResult
                    {
                        Success = false,
                        ErrorMessage = "Executing action failed. AWS client didn't respond with result for instance action."
                    };
                }
            }
            catch (Exception ex)
            {
                // A null parameters object reaches this catch from the settings initializer, so it
                // is checked here; in that case the log line omits the action and instance.
                if (parameters != null)
                {
                    Logger.Error(String.Format("Executing '{0}' action for instance '{1}' failed.", parameters.Action, parameters.InstanceId), ex);
                }
                else
                {
                    Logger.Error("Executing action failed.", ex);
                }
                return new ManagementActionJobResult
                {
                    Success = false,
                    ErrorMessage = this.GetErrorMessage(ex)
                };
            }
        }

        /// <summary>
        /// Cuts the exception message at the first occurrence of " Encoded", dropping that text and
        /// everything after it. For example, "Access denied. Encoded data follows" becomes "Access
        /// denied.". A match at position 0, or no match, leaves the message unchanged.
        /// </summary>
        private string GetErrorMessage(Exception ex)
        {
            string message = ex.Message;
            int index = message.IndexOf(" Encoded");

            if (index > 0)
            {
                message = message.Substring(0, index);
            }

            return message;
        }

    }
}
