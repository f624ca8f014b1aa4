/*
 * Integration tests that run the AWS clients built by AmazonClientFactory against the shared moto
 * server, covering instances, management actions, elastic addresses, volumes, CloudWatch
 * statistics and Auto Scaling membership. Each test first creates its own resources through the
 * fixture's raw EC2 client or raw query calls. It then reads them back through the product client
 * and checks the converted models. The fixture is one server for the whole collection, so
 * resources from other tests stay there, and tests either pass their own IDs to the client as a
 * filter or pick their own resources out of the results. A stub factory covers the paging that
 * moto never produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.AutoScaling;
using Amazon.AutoScaling.Model;
using Amazon.EC2.Model;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.Models.CloudMonitoring;
using Xunit;

namespace ValteMex.CloudMonitoring.Aws.Tests
{
    /// <summary>
    /// Each client job of the part against moto, through the factory the jobs and pollers use, on what the set-up
    /// creates there.
    /// </summary>
    [Collection("moto")]
    public class AwsClientsTests
    {
        /// <summary>
        /// Shared fixture injected by xUnit for the "moto" collection; it supplies the raw EC2
        /// client, the query helper, client settings and the region.
        /// </summary>
        private readonly MotoServer _moto;
        private readonly AmazonClientFactory _factory = new AmazonClientFactory();

        public AwsClientsTests(MotoServer moto)
        {
            _moto = moto;
        }

        /// <summary>
        /// Launches exactly count instances, since MinCount and MaxCount are equal, and returns
        /// their IDs in reservation order. When a name is given, each instance is tagged Name=name
        /// at launch.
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
            return _moto.Ec2.RunInstances(request).Reservation.Instances.Select(i => i.InstanceId).ToList();
        }

        [Fact]
        public void DescribeInstancesListsTheRegionsInstances()
        {
            // One tagged and one untagged instance, so both ways of deriving Name are checked.
            string named = RunInstances(1, "web")[0];
            string unnamed = RunInstances(1)[0];

            // Passing the two IDs restricts the client to them, which is why exactly two machines
            // come back despite instances left by other tests.
            using (var client = _factory.CreateAwsVirtualMachinesClient(_moto.Settings, _moto.Region, new[] { named, unnamed }))
            {
                var machines = client.DescribeInstances().ToDictionary(m => m.InstanceId);

                Assert.Equal(2, machines.Count);
                Assert.Equal("web", machines[named].Name);
                // Without a Name tag, the machine's Name falls back to its instance ID.
                Assert.Equal(unnamed, machines[unnamed].Name);
                Assert.All(machines.Values, m =>
                {
                    Assert.Equal(AwsVirtualMachineState.Running, m.State);
                    Assert.True(m.Monitored);
                    Assert.Equal("us-east-1", m.Region);
                    Assert.Contains(m.IpAddresses, ip => ip.Type == AwsIpAddressType.PrimaryPrivate);
                });
            }
        }

        [Fact]
        public void ManagementActionsChangeTheInstanceState()
        {
            var ids = RunInstances(1);

            // No ID filter here; each action call names the instance itself.
            using (var client = _factory.CreateAwsVirtualMachinesClient(_moto.Settings, _moto.Region))
            {
                var stop = client.StopInstances(ids, false).Single();
                Assert.Equal(AwsVirtualMachineState.Running, stop.PreviousState);
                // Each action returns one state change per instance with its previous and current
                // state; stop moves Running to Stopping.
                Assert.Equal(AwsVirtualMachineState.Stopping, stop.CurrentState);

                var start = client.StartInstances(ids).Single();
                // moto has finished the stop by the time StartInstances runs, so the previous
                // state is already Stopped.
                Assert.Equal(AwsVirtualMachineState.Stopped, start.PreviousState);
                Assert.Equal(AwsVirtualMachineState.Pending, start.CurrentState);

                Assert.Equal(ids[0], client.RebootInstances(ids).Single().InstanceId);

                var terminate = client.TerminateInstances(ids).Single();
                Assert.Equal(ids[0], terminate.InstanceId);
                Assert.Equal(AwsVirtualMachineState.ShuttingDown, terminate.CurrentState);
            }
        }

        [Fact]
        public void DescribeAddressesGivesTheElasticAddressesOfTheInstances()
        {
            string id = RunInstances(1)[0];
            // Allocates a VPC elastic address and associates it with the new instance; a client
            // filtered to that instance must then return exactly this address, typed Elastic.
            string address = _moto.Ec2.AllocateAddress(new AllocateAddressRequest { Domain = "vpc" }).PublicIp;
            _moto.Ec2.AssociateAddress(new AssociateAddressRequest { InstanceId = id, PublicIp = address });

            using (var client = _factory.CreateAwsVirtualMachinesClient(_moto.Settings, _moto.Region, new[] { id }))
            {
                var elastic = client.DescribeAddresses().Single();

                Assert.Equal(address, elastic.Address);
                Assert.Equal(id, elastic.InstanceId);
                Assert.Equal(AwsIpAddressType.Elastic, elastic.Type);
            }
        }

        [Fact]
        public void DescribeVolumesGivesTheVolumesAttachedToTheInstances()
        {
            string id = RunInstances(1)[0];
            string volumeId = _moto.Ec2.CreateVolume(new CreateVolumeRequest { AvailabilityZone = "us-east-1a", Size = 7, VolumeType = "gp2" }).Volume.VolumeId;
            _moto.Ec2.AttachVolume(new AttachVolumeRequest { InstanceId = id, VolumeId = volumeId, Device = "/dev/sdf" });

            using (var client = _factory.CreateAwsVolumesClient(_moto.Settings, _moto.Region))
            {
                // The result may hold more than the attached volume, so the test only requires
                // every entry to belong to the instance and singles out the attached one by its
                // ID.
                var volumes = client.DescribeVolumes(new[] { id }).ToList();

                Assert.All(volumes, v => Assert.Equal(id, v.InstanceId));
                CloudVolume attached = volumes.Single(v => v.DiskIdentifier == volumeId);
                Assert.Equal(7, attached.Size);
                Assert.Equal("gp2", attached.Type);
            }
        }

        [Fact]
        public void GetMetricStatisticsReadsTheInstancesMetric()
        {
            string id = RunInstances(1)[0];
            DateTime endTime = DateTime.UtcNow;
            // Stores one CPU utilization sample of 42.5 percent, two minutes before endTime,
            // through the raw CloudWatch query API, with the instance ID as its only dimension.
            _moto.Query("monitoring", "PutMetricData", "2010-08-01",
                "Namespace", DimensionsAndMetricsEc2.AwsEc2,
                "MetricData.member.1.MetricName", DimensionsAndMetricsEc2.Metrics.CpuUtilization,
                "MetricData.member.1.Value", "42.5",
                "MetricData.member.1.Unit", "Percent",
                "MetricData.member.1.Timestamp", endTime.AddMinutes(-2).ToString("yyyy-MM-ddTHH:mm:ssZ"),
                "MetricData.member.1.Dimensions.member.1.Name", DimensionsAndMetricsEc2.Dimensions.InstanceId,
                "MetricData.member.1.Dimensions.member.1.Value", id);

            using (var client = _factory.CreateAwsMetricsClient(_moto.Settings, _moto.Region, endTime, TimeSpan.FromMinutes(1)))
            {
                AwsStatistics statistics = client.GetMetricStatistics(DimensionsAndMetricsEc2.AwsEc2, DimensionsAndMetricsEc2.Metrics.CpuUtilization,
                    new[] { new AwsDimension { Name = DimensionsAndMetricsEc2.Dimensions.InstanceId, Value = id } },
                    new[] { AwsMetricStatistics.Average, AwsMetricStatistics.Maximum },
                    endTime.AddMinutes(-10), AwsStandardUnits.Percent);

                // The query starts at endTime minus 10 minutes and covers the single sample, so
                // exactly one data point comes back. Its average and maximum are both 42.5,
                // fetched in one request.
                var point = statistics.DataPoints.Single();
                Assert.Equal(42.5, point.Average);
                Assert.Equal(42.5, point.Maximum);
                Assert.Equal(1, client.RequestCount);
            }
        }

        [Fact]
        public void DescribeAutoScalingInstancesGivesTheGroupsOfTheInstances()
        {
            // A fresh group name, because groups created by other tests remain on the shared
            // server.
            string group = "asg-" + Guid.NewGuid().ToString("N");
            _moto.Query("autoscaling", "CreateLaunchConfiguration", "2011-01-01",
                "LaunchConfigurationName", group, "ImageId", "ami-12c6146b", "InstanceType", "t2.micro");
            // The launch configuration and the group share the name; MinSize, MaxSize and
            // DesiredCapacity of 2 make moto start two instances in the group.
            _moto.Query("autoscaling", "CreateAutoScalingGroup", "2011-01-01",
                "AutoScalingGroupName", group, "LaunchConfigurationName", group,
                "MinSize", "2", "MaxSize", "2", "DesiredCapacity", "2", "AvailabilityZones.member.1", "us-east-1a");

            List<AutoScalingInstanceResult> all;
            using (var client = _factory.CreateAutoScalingClient(_moto.Settings, _moto.Region))
            {
                // Unfiltered listing across the region, narrowed to this group by name.
                all = client.DescribeAutoScalingInstances().Where(i => i.AutoScalingGroupName == group).ToList();
            }
            Assert.Equal(2, all.Count);

            // A client filtered to the second member's ID must return only that member, still
            // carrying its group name.
            using (var client = _factory.CreateAutoScalingClient(_moto.Settings, _moto.Region, new[] { all[1].InstanceId }))
            {
                var member = client.DescribeAutoScalingInstances().Single();
                Assert.Equal(all[1].InstanceId, member.InstanceId);
                Assert.Equal(group, member.AutoScalingGroupName);
            }
        }

        [Fact]
        public void DescribeAutoScalingInstancesReadsEveryPage()
        {
            // Built directly with the stub as the Amazon client factory, bypassing
            // AmazonClientFactory, so the client's paging loop can be driven.
            using (var client = new AwsAutoScalingClient(_moto.Settings, _moto.Region, new TwoPages(), new AutoScalingInstancesResponseConverter()))
            {
                // Both pages' instances come back in page order, which shows the client keeps
                // following NextToken until it is null.
                Assert.Equal(new[] { "i-1", "i-2" }, client.DescribeAutoScalingInstances().Select(i => i.InstanceId));
            }
        }

        /// <summary>
        /// The service answers in pages; moto gives all in one, so this plays a region whose instances fill two.
        /// </summary>
        private class TwoPages : IAmazonAutoScalingClientFactory, IAmazonAutoScaling
        {
            /// <summary>
            /// Returns itself, so the client under test talks to this stub.
            /// </summary>
            public IAmazonAutoScaling Create(AwsClientSettings awsClientSettings, AwsRegion region)
            {
                return this;
            }

            public DescribeAutoScalingInstancesResponse DescribeAutoScalingInstances(DescribeAutoScalingInstancesRequest request)
            {
                // The first request carries no token and gets page one with NextToken "2". The
                // follow-up carries that token and gets page two with no NextToken, which ends the
                // loop.
                var response = new DescribeAutoScalingInstancesResponse { NextToken = request.NextToken == null ? "2" : null };
                response.AutoScalingInstances.Add(new AutoScalingInstanceDetails { InstanceId = request.NextToken == null ? "i-1" : "i-2" });
                return response;
            }

            public void Dispose()
            {
            }
        }
    }
}
