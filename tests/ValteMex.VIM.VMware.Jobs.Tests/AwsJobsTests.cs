/*
 * Creates AWS one-time job descriptions, runs them through the shared job engine fixture and reads
 * back binary-serialized results. Instances are started with a plain EC2 client aimed at the
 * fixture's moto URL. The same URL is the alternative service URL of the single us-east-1 region
 * the jobs receive. A job gets its credentials only in the protected form that the engine's
 * Protect call returns.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.Runtime;
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.CloudMonitoring;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.VMware.Jobs.CloudMonitoring;
using ValteMex.VIM.VMware.Jobs.OneTimeJobs;
using Xunit;

namespace ValteMex.VIM.VMware.Jobs.Tests
{
    /// <summary>
    /// The one-time AWS jobs against the fixture's moto_server, on instances made here with the EC2 client.
    /// </summary>
    [Collection("job engine")]
    public class AwsJobsTests
    {
        private readonly JobEngineService engine;
        private readonly AwsRegion region;

        public AwsJobsTests(JobEngineService engine)
        {
            this.engine = engine;
            region = new AwsRegion { Id = 1, Name = "us-east-1", AlternativeServiceUrl = engine.MotoUrl };
        }

        [Fact]
        public void InstancesOfTheAccountAreListed()
        {
            List<string> created = CreateInstances(2);

            var result = Run<CloudInstancesJobResult>(new AwsGetVirtualMachinesJob().CreateJobDescription(
                Credential(), new OneTimeRegionsBasedJobParameters { Regions = new[] { region } }));

            Assert.True(result.Success, result.ErrorMessage);
            // Subset rather than equality, because other tests in the collection leave instances
            // in the same moto account.
            Assert.Subset(new HashSet<string>(result.CloudInstances.Select(i => i.InstanceId)), new HashSet<string>(created));
            // t2.micro is the instance type CreateInstances asks for.
            Assert.All(result.CloudInstances.Where(i => created.Contains(i.InstanceId)), i => Assert.Equal("t2.micro", i.Type));
        }

        [Fact]
        public void StopReportsTheStateChangeOfTheInstance()
        {
            string instance = CreateInstances(1).Single();

            var result = Act(instance, CloudInstanceStateManagementAction.Stop);

            Assert.True(result.Success, result.ErrorMessage);
            Assert.Equal(instance, result.InstanceId);
            // Stopping a running instance reports Running before and Stopping after, not Stopped.
            Assert.Equal(CloudInstanceState.Running, result.PreviousState);
            Assert.Equal(CloudInstanceState.Stopping, result.CurrentState);
        }

        [Fact]
        public void AnUnknownInstanceFailsWithTheServiceMessage()
        {
            // No instance with this id is created, so the terminate fails and the job passes on
            // the service's error text, which names the id.
            var result = Act("i-0123456789abcdef0", CloudInstanceStateManagementAction.Terminate);

            Assert.False(result.Success);
            Assert.Contains("i-0123456789abcdef0", result.ErrorMessage);
        }

        private ManagementActionJobResult Act(string instance, CloudInstanceStateManagementAction action)
        {
            return Run<ManagementActionJobResult>(new AwsManagementActionJob().CreateJobDescription(
                Credential(), new OneTimeManagementActionJobParameters { Region = region, InstanceId = instance, Action = action }));
        }

        /// <summary>
        /// The engine returns the job output as bytes, which are binary-deserialized and cast; a
        /// result of another type throws InvalidCastException here.
        /// </summary>
        private T Run<T>(ValteMex.JobEngine.JobDescription job)
        {
            return (T)new BinaryFormatter().Deserialize(new MemoryStream(engine.Run(job)));
        }

        private ValteMex.JobEngine.Credential Credential()
        {
            return engine.Protect(new CredentialsContainer { Credentials = new AwsCredentials { AccessKeyId = "AKIDTEST", SecretAccessKey = "secret" } });
        }

        private List<string> CreateInstances(int count)
        {
            // The client is disposed after the call. Result blocks on the async call and wraps any
            // failure in an AggregateException.
            using (var ec2 = new AmazonEC2Client(new BasicAWSCredentials("AKIDTEST", "secret"), new AmazonEC2Config { ServiceURL = engine.MotoUrl }))
            {
                RunInstancesResponse response = ec2.RunInstancesAsync(new RunInstancesRequest
                {
                    ImageId = "ami-12c6146b",
                    InstanceType = InstanceType.T2Micro,
                    MinCount = count,
                    MaxCount = count
                }).Result;
                return response.Reservation.Instances.Select(i => i.InstanceId).ToList();
            }
        }
    }
}
