/*
 * Drives the AWS cloud-instance and account-automonitoring pollers through the poller factory
 * against the shared moto fixture. Each test first seeds EC2 instances, addresses, volumes, auto
 * scaling groups and CloudWatch data points. Poll hands the poller a MemoryPollerStateService
 * through a service container. State the poller saves in one call is read back by the next call
 * given the same service object, which is how the boundary test sees incremental reporting.
 * Because every test in the collection uses one moto process, each test looks only at the
 * resources it created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using Amazon.EC2.Model;
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Pollers.CloudAWS.Results;
using ValteMex.VIM.Pollers.CloudAWS.Settings;
using Xunit;

namespace ValteMex.VIM.Pollers.Tests
{
    /// <summary>
    /// The AWS pollers, created by their poller types as the collector does, against what the tests create in moto.
    /// </summary>
    [Collection("moto")]
    public class AwsPollerTests
    {
        /// <summary>
        /// The seven EC2 metrics written for every instance data point; only CPUUtilization uses
        /// the Percent unit, the rest use Count.
        /// </summary>
        private static readonly string[] InstanceMetrics = { "CPUUtilization", "NetworkIn", "NetworkOut", "DiskReadOps", "DiskWriteOps", "DiskReadBytes", "DiskWriteBytes" };
        private static readonly AwsCredentials Credentials = new AwsCredentials { AccessKeyId = "AKIDTEST", SecretAccessKey = "secret" };

        private readonly MotoServer moto;

        public AwsPollerTests(MotoServer moto)
        {
            this.moto = moto;
        }

        [Fact]
        public void RegionPollGivesInstancesAddressesVolumesMetricsAndGroups()
        {
            string id = RunInstances(1, "web")[0];
            // An address allocated in the VPC domain is associated by its public IP; the poll must
            // then list it among the instance's IP addresses.
            string address = moto.Ec2.AllocateAddress(new AllocateAddressRequest { Domain = "vpc" }).PublicIp;
            moto.Ec2.AssociateAddress(new AssociateAddressRequest { InstanceId = id, PublicIp = address });
            string volumeId = moto.Ec2.CreateVolume(new CreateVolumeRequest { AvailabilityZone = "us-east-1a", Size = 7, VolumeType = "gp2" }).Volume.VolumeId;
            moto.Ec2.AttachVolume(new AttachVolumeRequest { InstanceId = id, VolumeId = volumeId, Device = "/dev/sdf" });
            // The group name is made unique because moto state outlives each test in the
            // collection.
            string group = "asg-" + Guid.NewGuid().ToString("N");
            // The group needs a launch configuration first. With min, max and desired capacity all
            // 1, moto starts one instance for the group.
            moto.Query("autoscaling", "CreateLaunchConfiguration", "2011-01-01", "LaunchConfigurationName", group, "ImageId", "ami-12c6146b", "InstanceType", "t2.micro");
            moto.Query("autoscaling", "CreateAutoScalingGroup", "2011-01-01", "AutoScalingGroupName", group, "LaunchConfigurationName", group,
                "MinSize", "1", "MaxSize", "1", "DesiredCapacity", "1", "AvailabilityZones.member.1", "us-east-1a");
            // The group's instance is found through the auto scaling group tag filter and is
            // polled next to the first one, so the auto scaling result has a member to report.
            string member = moto.Ec2.DescribeInstances(new DescribeInstancesRequest
            {
                Filters = new List<Filter> { new Filter("tag:aws:autoscaling:groupName", new List<string> { group }) }
            }).Reservations.SelectMany(r => r.Instances).Single().InstanceId;
            // Two instance points, three and two minutes back, come back as CPU averages 40 then
            // 45. The four volume metrics sit ten minutes back with value 11, VolumeIdleTime in
            // Seconds and the others in Count.
            DateTime now = DateTime.UtcNow;
            PutInstanceMetrics(id, now.AddMinutes(-3), 40);
            PutInstanceMetrics(id, now.AddMinutes(-2), 45);
            foreach (var metric in new[] { "VolumeWriteOps", "VolumeReadOps", "VolumeQueueLength", "VolumeIdleTime" })
            {
                PutMetric("AWS/EBS", "VolumeId", volumeId, metric, 11, metric == "VolumeIdleTime" ? "Seconds" : "Count", now.AddMinutes(-10));
            }

            var result = Poll(new MemoryPollerStateService(), id, member);

            Assert.Equal(ResultState.Success, result.Outcome);
            Assert.Empty(result.AggregateResultErrors);
            var web = result.CloudInstanceMetricStatisticsResults.Single(r => r.InstanceId == id);
            Assert.Equal("web", web.CloudInstanceDetails.InstanceName);
            Assert.Equal(CloudInstanceState.Running, web.CloudInstanceDetails.InstanceState);
            Assert.Contains(web.CloudInstanceDetails.IpAddresses, ip => ip.Address == address);
            Assert.Equal(new[] { 40.0, 45.0 }, web.CloudInstanceMetrics.Select(m => m.CpuUtilization.Average).ToArray());
            Assert.Equal(7, result.CloudVolumesResults.Single(v => v.DiskIdentifier == volumeId).Size);
            Assert.Equal("ok", result.CloudVolumeStatusResults.Single(s => s.DiskIdentifier == volumeId).Status);
            // The single volume datapoint's write-ops sum is the 11 written above.
            Assert.Equal(11, result.CloudVolumeMetricStatisticsResults.Single(m => m.VolumeId == volumeId).Datapoints.Single().VolumeWriteOpsSum);
            Assert.Equal(group, result.CloudAutoScalingInstancesResults.Single().AutoScalingGroupName);
        }

        [Fact]
        public void TheNextPollReportsOnlyTheDataPointsAfterTheSavedBoundary()
        {
            // A fresh state service starts empty, so the first poll has no saved boundary.
            string id = RunInstances(1)[0];
            var state = new MemoryPollerStateService();
            DateTime now = DateTime.UtcNow;
            PutInstanceMetrics(id, now.AddMinutes(-4), 10);

            // The first poll reports the one point from four minutes back. The second poll,
            // sharing the same state, finds nothing newer and gives null rather than an empty
            // list. After a point two minutes back is added, the third poll reports only that
            // point, value 20.
            Assert.Single(Poll(state, id).CloudInstanceMetricStatisticsResults[0].CloudInstanceMetrics);
            Assert.Null(Poll(state, id).CloudInstanceMetricStatisticsResults[0].CloudInstanceMetrics);
            PutInstanceMetrics(id, now.AddMinutes(-2), 20);
            Assert.Equal(20, Poll(state, id).CloudInstanceMetricStatisticsResults[0].CloudInstanceMetrics.Single().CpuUtilization.Average);
        }

        [Fact]
        public void AutomonitoringListsTheInstancesOfEachRegionThatAnswers()
        {
            string id = RunInstances(1, "auto")[0];
            // The second region's service URL is expected to fail. The poll still ends in Success,
            // lists the instance from the moto region, and names the failing region in its error
            // message.
            var settings = new AccountAutomonitoringPollerSettings
            {
                Regions = new[] { moto.Region, new AwsRegion { Id = 2, Name = "us-west-2", AlternativeServiceUrl = "http://127.0.0.1:1" } }
            };

            IPoller poller = PollerFactory.GetInstance().CreatePoller("N.Cloud.AccountAutomonitoring.Amazon");
            // No global or node settings are passed; the AWS credentials are the last argument.
            var result = (AccountAutomonitoringPollerResult)poller.DoPoll(null, null, settings, Credentials);

            Assert.Equal(ResultState.Success, result.Outcome);
            var instance = result.CloudInstances.Single(i => i.InstanceId == id);
            Assert.Equal("auto", instance.Name);
            Assert.Equal(CloudInstanceState.Running, instance.Status);
            Assert.Contains("us-west-2", result.Error.ErrorMessage);
        }

        private CloudAWSPollerResult Poll(MemoryPollerStateService state, params string[] instanceIds)
        {
            IPoller poller = PollerFactory.GetInstance().CreatePoller("N.Cloud.CloudInstance.Amazon");
            var services = new ServiceContainer();
            services.AddService(typeof(IPollerStateService), state);
            ((IPollerInit)poller).Initialize(services);
            // The region is the fixture's, so requests go through its front; the instance ids
            // passed in are the ones the poll is asked about.
            var settings = new CloudAWSPollerSettings { PollingInterval = 300, AccountId = 1, Region = moto.Region, InstanceIds = instanceIds };
            return (CloudAWSPollerResult)poller.DoPoll(null, null, settings, Credentials);
        }

        /// <summary>
        /// Starts the given number of instances of one image in one reservation and returns their
        /// ids. A name becomes a Name tag applied at launch, which the pollers report as the
        /// instance name.
        /// </summary>
        private List<string> RunInstances(int count, string name = null)
        {
            var request = new RunInstancesRequest { ImageId = "ami-12c6146b", MinCount = count, MaxCount = count };
            if (name != null)
            {
                request.TagSpecifications = new List<TagSpecification>
                {
                    new TagSpecification { ResourceType = "instance", Tags = new List<Tag> { new Tag("Name", name) } }
                };
            }
            return moto.Ec2.RunInstances(request).Reservation.Instances.Select(i => i.InstanceId).ToList();
        }

        private void PutInstanceMetrics(string instanceId, DateTime time, double value)
        {
            foreach (string metric in InstanceMetrics)
            {
                PutMetric("AWS/EC2", "InstanceId", instanceId, metric, value, metric == "CPUUtilization" ? "Percent" : "Count", time);
            }
        }

        /// <summary>
        /// Sends one PutMetricData datum with one dimension through the fixture's query helper. The
        /// value is formatted with the invariant culture, so a culture with a decimal comma cannot
        /// change it. The timestamp gets a literal Z with no conversion, so callers pass UTC times.
        /// </summary>
        private void PutMetric(string ns, string dimension, string id, string metric, double value, string unit, DateTime time)
        {
            moto.Query("monitoring", "PutMetricData", "2010-08-01",
                "Namespace", ns,
                "MetricData.member.1.MetricName", metric,
                "MetricData.member.1.Value", value.ToString(CultureInfo.InvariantCulture),
                "MetricData.member.1.Unit", unit,
                "MetricData.member.1.Timestamp", time.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                "MetricData.member.1.Dimensions.member.1.Name", dimension,
                "MetricData.member.1.Dimensions.member.1.Value", id);
        }
    }
}
