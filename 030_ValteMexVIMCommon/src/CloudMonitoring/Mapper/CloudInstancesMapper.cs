/*
 * Converts AWS cloud instance records into CloudInstance entities for storage. For each record it
 * loads the region list from the regions DAL and resolves the record's region name to a region ID.
 * It then copies the instance fields and converts the AWS status to a VIM managed status through
 * the injected translator. The list overload maps records one at a time into a new list. A failure
 * on any record throws, and no partial list is returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.CloudMonitoring;
using CloudInstance = ValteMex.VIM.Common.Models.CloudMonitoring.CloudInstance;
using AwsCloudInstance = ValteMex.VIM.Common.Models.CloudMonitoring.AwsCloudInstance;

namespace ValteMex.VIM.Common.CloudMonitoring.Mapper
{
    public class CloudInstancesMapper : ICloudInstancesMapper
    {
        private readonly IInstanceStatusTranslator _statusTranslator;
        private readonly IAwsRegionsDal _awsRegionsDal;

        #region .ctor
        /// <summary>
        /// Both dependencies are required; a null one throws ArgumentNullException naming that
        /// parameter.
        /// </summary>
        public CloudInstancesMapper(IAwsRegionsDal awsRegionsDal,IInstanceStatusTranslator statusTranslator)
        {
            if (awsRegionsDal == null)
            {
                throw new ArgumentNullException("awsRegionsDal");
            }

            if (statusTranslator == null)
            {
                throw new ArgumentNullException("statusTranslator");
            }

            _awsRegionsDal = awsRegionsDal;
            _statusTranslator = statusTranslator;
        }
        #endregion
        #region Methods

        public CloudInstance Map(AwsCloudInstance awsCloudInstance)
        {
            if (awsCloudInstance == null)
            {
                throw new ArgumentNullException("awsCloudInstance");
            }

            // Regions are fetched again on every call. Mapping a list of 50 records therefore
            // calls GetRegions 50 times.
            IEnumerable<AwsRegion> regions = _awsRegionsDal.GetRegions();
            if (regions == null)
            {
                throw new InvalidOperationException("Unable to get list of available regions");
            }

            AwsRegion region;
            try
            {
                // Names are compared with ==, an exact, case-sensitive match. SingleOrDefault
                // returns null when nothing matches and throws InvalidOperationException when two
                // or more regions share the name.
                region = regions.SingleOrDefault(p => p.Name == awsCloudInstance.Region);
            }
            catch (InvalidOperationException e)
            {
                // The duplicate-name error is wrapped in EntityMappingException with the original
                // as the inner exception. The message gives the instance ID and region name in
                // invariant culture.
                string reason = string.Format(CultureInfo.InvariantCulture, "Unable to store machine {0} as it belongs to more than one region {1}", awsCloudInstance.InstanceId, awsCloudInstance.Region);
                throw new EntityMappingException(reason, e);
            }

            // No region has the record's name, for example a region missing from the DAL's list.
            if (region == null)
            {
                string reason = string.Format(CultureInfo.InvariantCulture, "Unable to store machine {0} as it belongs to unknown region {1}", awsCloudInstance.InstanceId, awsCloudInstance.Region);
                throw new EntityMappingException(reason);
            }

            // Fields are copied as they are, with two exceptions. RegionId comes from the matched
            // region, and Status is translated. With InstanceStatusTranslator, Running gives Up;
            // Pending, ShuttingDown, Terminated, Stopping and Stopped give Shutdown; anything else
            // gives Unknown. State keeps the raw AWS value.
            CloudInstance cloudInstance = new CloudInstance
                                          {
                                              RegionId = region.Id,
                                              AvailabilityZone = awsCloudInstance.AvailabilityZone,
                                              Name = awsCloudInstance.Name,
                                              InstanceId = awsCloudInstance.InstanceId,
                                              Type = awsCloudInstance.Type,
                                              State = awsCloudInstance.State,
                                              IsMonitored = awsCloudInstance.Monitored,
                                              Platform = awsCloudInstance.Platform,
                                              Status = _statusTranslator.TranslateInstanceState(awsCloudInstance.Status),
                                              ReservationOwnerId = awsCloudInstance.ReservationOwnerId,
                                              KeyName = awsCloudInstance.KeyName,
                                              VpcId = awsCloudInstance.VpcId,
                                              IamRoleName = awsCloudInstance.IamRoleName,
                                              RootDeviceType = awsCloudInstance.RootDeviceType,
                                              EbsOptimized = awsCloudInstance.EbsOptimized,
                                              Tenancy = awsCloudInstance.Tenancy,
                                              ReservationId = awsCloudInstance.ReservationId,
                                              LaunchTime = awsCloudInstance.LaunchTime,
                                              Architecture = awsCloudInstance.Architecture,
                                              SubnetId = awsCloudInstance.SubnetId,
                                              ImageId = awsCloudInstance.ImageId,
                                              PlacementGroupName = awsCloudInstance.PlacementGroupName,
                                              VirtualizationType = awsCloudInstance.VirtualizationType,
                                              AmiLaunchIndex = awsCloudInstance.AmiLaunchIndex,
                                              SourceDestCheck = awsCloudInstance.SourceDestCheck,
                                              MonitoringState = awsCloudInstance.MonitoringState,
                                          };

            return cloudInstance;
        }

        /// <summary>
        /// A null element in the sequence reaches the single-record Map and throws
        /// ArgumentNullException there.
        /// </summary>
        public IEnumerable<CloudInstance> Map(IEnumerable<AwsCloudInstance> awsCloudInstances)
        {
            if (awsCloudInstances == null)
            {
                throw new ArgumentNullException("awsCloudInstances");
            }

            // The result is built eagerly, so the input is enumerated once here and not on the
            // caller's later reads.
            List<CloudInstance> cloudInstances = new List<CloudInstance>();

            foreach (AwsCloudInstance awsCloudInstance in awsCloudInstances)
            {
                CloudInstance cloudInstance = Map(awsCloudInstance);
                cloudInstances.Add(cloudInstance);
            }

            return cloudInstances;
        }
        #endregion
    }
}
