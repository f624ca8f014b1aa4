/*
 * Polls an AWS account for its virtual machine instances in every configured region and returns
 * them together in one result. DoPoll first checks the poller settings and credentials. For each
 * region it then builds client settings that carry the configured proxy, asks a client from the
 * injected factory for that region's instances, and converts each one into an AwsCloudInstance. A
 * failure in one region is added to the error text while the other regions still run, but a
 * failure before the loop marks the whole result as failed. Also declares a serializable job state
 * that holds two poll-state boundary objects.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ValteMex.CloudMonitoring.Aws;
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.Logging;
using ValteMex.Orion.Core.SharedCredentials;
using Credential = ValteMex.Orion.Core.SharedCredentials.Credential;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Models.CloudMonitoring;
using ValteMex.VIM.Pollers.CloudAWS.Results;
using ValteMex.VIM.Pollers.CloudAWS.Settings;

namespace ValteMex.VIM.Pollers.CloudAWS
{
    public class AccountAutomonitoringPoller : PollerBase
    {
        public static readonly string PollerType = "N.Cloud.AccountAutomonitoring.Amazon";
        /// <summary>
        /// Creates a client for each region. It is set once in the constructor and is never null,
        /// because the internal constructor rejects null.
        /// </summary>
        private readonly IAmazonClientFactory _amazonClientFactory;
        private static readonly Log Logger = new Log();

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof(AccountAutomonitoringPollerResult).Name
                };
            }
        }

        /// <summary>
        /// The public parameterless constructor chains to the internal one and passes in a new
        /// AmazonClientFactory.
        /// </summary>
        public AccountAutomonitoringPoller() : this(new AmazonClientFactory())
        {

        }

        internal AccountAutomonitoringPoller(IAmazonClientFactory amazonClientFactory)
        {
            if (amazonClientFactory == null)
            {
                throw new ArgumentNullException(nameof(amazonClientFactory));
            }

            _amazonClientFactory = amazonClientFactory;
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new AccountAutomonitoringPollerResult();
        }

        /// <summary>
        /// Outcome becomes Success as soon as one region returns its instances, and a later region
        /// that fails does not undo this. All collected messages end up in a single ResultError
        /// with code 1.
        /// </summary>
        public override PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, Credential credentials)
        {
            var result = (AccountAutomonitoringPollerResult)CreateResultInstance();
            var errorMessage = new StringBuilder();
            try
            {
                var accountAutomonitoringPollerSettings = SettingsHelper.ValidatePollerSettings<AccountAutomonitoringPollerSettings>(pollerSettings);
                var awsCredentials = SettingsHelper.ValidateCredentials<AwsCredentials>(credentials);
                // A missing or empty region list is handled like invalid settings: the outer catch
                // records the message and sets Outcome to Failed.
                if (accountAutomonitoringPollerSettings.Regions == null || !accountAutomonitoringPollerSettings.Regions.Any())
                {
                    throw new InvalidOperationException("No region specified");
                }
                LogPollingSettings(accountAutomonitoringPollerSettings, awsCredentials);

                foreach (var region in accountAutomonitoringPollerSettings.Regions)
                {
                    try
                    {
                        // Client settings are rebuilt for each region, so every region uses the
                        // same credentials and proxy.
                        var awsClientSettings = new AwsClientSettings(awsCredentials) { Proxy = accountAutomonitoringPollerSettings.Proxy };
                        var cloudInstances = GetAwsCloudInstancesFromRegion(awsClientSettings, region);

                        result.CloudInstances.AddRange(cloudInstances);
                        result.Outcome = ResultState.Success;
                    }
                    catch (Exception e)
                    {
                        // Catching per region means one unreachable region does not stop the rest.
                        // Each failing region adds its own line that names the region, so two
                        // failing regions give two lines.
                        errorMessage.AppendLine($"Unable to get list of Cloud instances from region {region.Name}: {e.Message}");
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage.Append(e.Message);
                result.Outcome = ResultState.Failed;
            }
            finally
            {
                // The finally block runs on both paths. Region failures are therefore reported as
                // an error even when Outcome is Success.
                if (errorMessage.Length > 0)
                {
                    result.Error = new ResultError(1, errorMessage.ToString());
                    Logger.WarnFormat("Error messages collected during polling:\n{0}", errorMessage.ToString());
                }
            }
            return result;
        }

        private IEnumerable<AwsCloudInstance> GetAwsCloudInstancesFromRegion(AwsClientSettings awsClientSettings, AwsRegion region)
        {
            using (var awsVirtualMachinesClient = _amazonClientFactory.CreateAwsVirtualMachinesClient(awsClientSettings, region))
            {
                // ToList reads and converts all instances before the using block disposes the
                // client. Returning the lazy Select instead would enumerate against a disposed
                // client.
                return awsVirtualMachinesClient.DescribeInstances().Select(ConvertToAwsCloudInstance).ToList();
            }
        }

        private static AwsCloudInstance ConvertToAwsCloudInstance(AwsVirtualMachine awsVirtualMachine)
        {
            // Most fields are copied one to one. State is the exception: its name goes to State,
            // and its numeric value goes through EnumHelper to Status, with
            // CloudInstanceState.Unknown passed as the fallback.
            return new AwsCloudInstance
            {
                Region = awsVirtualMachine.Region,
                AvailabilityZone = awsVirtualMachine.AvailabilityZone,
                Name = awsVirtualMachine.Name,
                InstanceId = awsVirtualMachine.InstanceId,
                Type = awsVirtualMachine.Type,
                State = awsVirtualMachine.StateName,
                Monitored = awsVirtualMachine.Monitored,
                Platform = awsVirtualMachine.Platform,
                ReservationOwnerId = awsVirtualMachine.ReservationOwnerId,
                KeyName = awsVirtualMachine.KeyName,
                VpcId = awsVirtualMachine.VpcId,
                IamRoleName = awsVirtualMachine.IamRoleName,
                Status = EnumHelper.GetEnumValue((int)awsVirtualMachine.State, CloudInstanceState.Unknown),
                RootDeviceType = awsVirtualMachine.RootDeviceType,
                Tenancy = awsVirtualMachine.Tenancy,
                EbsOptimized = awsVirtualMachine.EbsOptimized,
                ReservationId = awsVirtualMachine.ReservationId,
                LaunchTime = awsVirtualMachine.LaunchTime,
                Architecture = awsVirtualMachine.Architecture,
                SubnetId = awsVirtualMachine.SubnetId,
                ImageId = awsVirtualMachine.ImageId,
                PlacementGroupName = awsVirtualMachine.PlacementGroupName,
                VirtualizationType = awsVirtualMachine.VirtualizationType,
                AmiLaunchIndex = awsVirtualMachine.AmiLaunchIndex,
                SourceDestCheck = awsVirtualMachine.SourceDestCheck,
                MonitoringState = awsVirtualMachine.MonitoringState
            };
        }

        private void LogPollingSettings(AccountAutomonitoringPollerSettings pollerSettings, AwsCredentials credentials)
        {
            // The region list is built only when verbose logging is on, and only the regions and
            // the access key id are written.
            if (Logger.IsVerboseEnabled)
            {
                var regions = string.Join(", ", pollerSettings.Regions.Select(r => r.Name));

                Logger.Verbose($"Settings passed to {nameof(AccountAutomonitoringPoller)}:");
                Logger.Verbose($"\tRegions: {regions}");
                Logger.Verbose($"\tAccessKeyId: {credentials.AccessKeyId}");
            }
        }
    }

    /// <summary>
    /// Job state with separate last-poll state boundaries for instances and volumes. Both are
    /// created when the object is constructed, so a new state can be used right away.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CloudAWSPollerJobState", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class CloudAWSPollerJobState
    {
        [DataMember]
        public StateBoundaries.EntityPollStateBoundaries InstanceLastPollStateBoundaries = new StateBoundaries.EntityPollStateBoundaries();
        [DataMember]
        public StateBoundaries.EntityPollStateBoundaries VolumeLastPollStateBoundaries = new StateBoundaries.EntityPollStateBoundaries();
    }
}
