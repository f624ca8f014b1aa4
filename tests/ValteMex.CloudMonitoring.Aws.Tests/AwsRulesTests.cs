/*
 * Tests of the AWS layer's conversion and error rules: mapping EC2 state codes, copying a machine
 * into instance details, wrapping service and query errors, and reading volume status. The error
 * tests run against the shared moto server. Volume status, which moto does not serve, is answered
 * by a one-shot HTTP listener that the client reaches through the region's AlternativeServiceUrl.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Amazon.CloudWatch.Model;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.Models;
using Xunit;

namespace ValteMex.CloudMonitoring.Aws.Tests
{
    [Collection("moto")]
    public class AwsRulesTests
    {
        private readonly MotoServer _moto;
        private readonly AmazonClientFactory _factory = new AmazonClientFactory();

        public AwsRulesTests(MotoServer moto)
        {
            _moto = moto;
        }

        [Fact]
        public void StateCodesMapByTheirLowByteAndOthersAreUnknown()
        {
            var converter = new CodeConverter();

            Assert.Equal(AwsVirtualMachineState.Running, converter.ConvertToAwsVirtualMachineState(16));
            // Only the low byte selects the state: 256+16 masks to 16, which is Running, the same
            // as plain 16.
            Assert.Equal(AwsVirtualMachineState.Running, converter.ConvertToAwsVirtualMachineState(256 + 16));
            Assert.Equal(AwsVirtualMachineState.Stopped, converter.ConvertToAwsVirtualMachineState(80));
            // Codes whose low byte is not a known state, and negative codes, map to Unknown rather
            // than throwing.
            Assert.Equal(AwsVirtualMachineState.Unknown, converter.ConvertToAwsVirtualMachineState(17));
            Assert.Equal(AwsVirtualMachineState.Unknown, converter.ConvertToAwsVirtualMachineState(-1));
        }

        [Fact]
        public void CopyToGivesTheInstanceStateAndReportsAnElasticAddressOnce()
        {
            var machine = new AwsVirtualMachine
            {
                InstanceId = "i-1",
                State = AwsVirtualMachineState.Stopping,
                IpAddresses = new List<AwsIpAddress>
                {
                    new AwsIpAddress { Address = "10.0.0.5", InstanceId = "i-1", Type = AwsIpAddressType.PrimaryPrivate },
                    new AwsIpAddress { Address = "10.0.0.6", InstanceId = "i-1", Type = AwsIpAddressType.SecondaryPrivate },
                    new AwsIpAddress { Address = "54.0.0.1", InstanceId = "i-1", Type = AwsIpAddressType.Public }
                },
                MacAddresses = new List<string>(),
                SecurityGroups = new List<AwsGroupIdentifier>()
            };
            var details = new CloudInstanceDetails();

            machine.CopyTo(details, new[] { new AwsIpAddress { Address = "54.0.0.1", InstanceId = "i-1", Type = AwsIpAddressType.Elastic } });

            Assert.Equal(CloudInstanceState.Stopping, details.InstanceState);
            Assert.Equal(new[] { IpAddressType.Private, IpAddressType.SecondaryPrivate, IpAddressType.Elastic },
                details.IpAddresses.Select(ip => ip.Type).ToArray());
        }

        [Fact]
        public void ServiceErrorsNameTheAffectedInstances()
        {
            using (var client = _factory.CreateAwsVirtualMachinesClient(_moto.Settings, _moto.Region))
            {
                // A well-formed ID that does not exist makes the service fail the call; the
                // resulting AwsServiceException carries the error code and can name that ID.
                var error = Assert.Throws<AwsServiceException>(() => client.StartInstances(new List<string> { "i-0123456789abcdef0" }));

                Assert.Equal(AwsErrorCode.InvalidInstanceIdNotFound, error.ErrorCode);
                Assert.Equal(new[] { "i-0123456789abcdef0" }, error.TryGetAffectedObjectIds());
            }
        }

        [Fact]
        public void MetricQueryErrorsBecomeClientErrors()
        {
            DateTime endTime = DateTime.UtcNow;
            using (var client = _factory.CreateAwsMetricsClient(_moto.Settings, _moto.Region, endTime, TimeSpan.FromMinutes(1)))
            {
                // The start time lies five minutes after endTime, which CloudWatch rejects as an
                // invalid parameter.
                var error = Assert.Throws<AwsClientException>(() => client.GetMetricStatistics(DimensionsAndMetricsEc2.AwsEc2,
                    DimensionsAndMetricsEc2.Metrics.CpuUtilization, new AwsDimension[0], new[] { AwsMetricStatistics.Average }, endTime.AddMinutes(5)));

                // The service exception becomes the inner exception of AwsClientException, and the
                // failed query leaves RequestCount at 0.
                Assert.IsType<InvalidParameterValueException>(error.InnerException);
                Assert.Equal(0, client.RequestCount);
            }
        }

        /// <summary>
        /// moto does not answer DescribeVolumeStatus, so a listener on 127.0.0.1 gives the answer EC2 would: the status of
        /// each volume the request names.
        /// </summary>
        [Fact]
        public async Task DescribeVolumeStatusGivesTheStatusOfEachVolume()
        {
            // Binding to port 0 lets the OS pick a free port; the port is recorded and released so
            // HttpListener can take it.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Answers exactly one request on a background task. Every VolumeId.N form parameter
            // becomes one item with status impaired, in request order.
            Task answer = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                // Each parameter looks like VolumeId.1=vol-1; the text after the first '=' is the
                // volume ID.
                var items = form.Split('&').Where(p => p.StartsWith("VolumeId.")).Select(p => p.Substring(p.IndexOf('=') + 1))
                    .Select(id => "<item><volumeId>" + id + "</volumeId><volumeStatus><status>impaired</status></volumeStatus></item>");
                byte[] body = Encoding.UTF8.GetBytes("<DescribeVolumeStatusResponse xmlns=\"http://ec2.amazonaws.com/doc/2016-11-15/\"><requestId>1</requestId><volumeStatusSet>"
                    + string.Concat(items) + "</volumeStatusSet></DescribeVolumeStatusResponse>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });

            try
            {
                // AlternativeServiceUrl sends this client to the local listener instead of moto.
                var region = new AwsRegion { Name = "us-east-1", AlternativeServiceUrl = "http://127.0.0.1:" + port };
                using (var client = _factory.CreateAwsVolumeStatusClient(_moto.Settings, region))
                {
                    var status = client.DescribeVolumeStatus(new[] { "vol-1", "vol-2" }).ToList();

                    Assert.Equal(new[] { "vol-1", "vol-2" }, status.Select(s => s.DiskIdentifier).ToArray());
                    Assert.All(status, s => Assert.Equal("impaired", s.Status));
                }
                // Awaiting the answer task surfaces any exception thrown while serving the
                // request.
                await answer;
            }
            finally
            {
                // Closing in finally frees the port even when an assertion fails.
                listener.Close();
            }
        }
    }
}
