/*
 * Lists the AWS cloud instances visible to one set of credentials across the requested regions, as
 * a one-time job. Execute copies the regions and proxy from the parameters into poller settings
 * and runs a single poll with the container's credentials. It then maps the poll result's
 * instances, outcome and error text onto a CloudInstancesJobResult. Any exception is logged and
 * becomes a failed result instead of propagating.
 */
namespace ValteMex.VIM.VMware.Jobs.CloudMonitoring
{
    using System;

    using ValteMex.Logging;
    using ValteMex.VIM.VMware.Jobs.OneTimeJobs;
    using ValteMex.VIM.Pollers.CloudAWS;
    using ValteMex.VIM.Pollers.CloudAWS.Results;
    using ValteMex.VIM.Pollers.CloudAWS.Settings;

    public class AwsGetVirtualMachinesJob : OneTimeJobBase<CloudInstancesJobResult, OneTimeRegionsBasedJobParameters>
    {
        private static readonly Log Logger = new Log();

        private readonly Orion.Pollers.Framework.IPoller _automonitoringPoller;

        /// <summary>
        /// OneTimeJobExecutor creates the job through Activator.CreateInstance, which uses this
        /// public parameterless constructor; the internal constructor lets another poller be
        /// supplied.
        /// </summary>
        public AwsGetVirtualMachinesJob() : this(new AccountAutomonitoringPoller())
        {
        }

        internal AwsGetVirtualMachinesJob(Orion.Pollers.Framework.IPoller automonitoringPoller)
        {
            _automonitoringPoller = automonitoringPoller;
        }

        public override CloudInstancesJobResult Execute(CredentialsContainer credentialsContainer, OneTimeRegionsBasedJobParameters parameters)
        {
            // The result starts as a failure with an empty message. If an exception is thrown,
            // Success stays false and CloudInstances stays the empty list from the result's
            // constructor.
            var jobResult = new CloudInstancesJobResult
            {
                Success = false,
                ErrorMessage = String.Empty,
            };

            try
            {
                AccountAutomonitoringPollerSettings pollerSettings = new AccountAutomonitoringPollerSettings
                {
                    Regions = parameters.Regions,
                    Proxy = parameters.Proxy
                };

                AccountAutomonitoringPollerResult automonitoringPollerResult = (AccountAutomonitoringPollerResult)this._automonitoringPoller.DoPoll(
                    null,
                    null,
                    pollerSettings,
                    credentialsContainer.Credentials);

                jobResult.CloudInstances = automonitoringPollerResult.CloudInstances;
                jobResult.Success = automonitoringPollerResult.Outcome == Orion.Pollers.Framework.ResultState.Success;

                // Error text is copied whenever an error object exists, even if the outcome was a
                // success; a null message becomes an empty string.
                if (automonitoringPollerResult.Error != null)
                {
                    jobResult.ErrorMessage = automonitoringPollerResult.Error.ErrorMessage ?? String.Empty;
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Getting Cloud Instances list with profile failed with error: {0}", ex);
                jobResult.ErrorMessage = ex.Message;
            }

            return jobResult;
        }
    }
}
