using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml;
using ValteMex.JobEngine;
using ValteMex.NTM.Data.Models.Discovery;
using ValteMex.NTM.JobSchedulingService.Contract;
using ValteMex.NTM.JobSchedulingService.Contract.Enums;
using ValteMex.Orion.Core.Models.Credentials;
using Xunit;

namespace ElroZa.Tests
{
    public class JobSchedulingServiceTests : IClassFixture<JobSchedulingServiceTests.RunningService>
    {
        private static readonly string TestJobType = typeof(TestJob).AssemblyQualifiedName;

        private readonly IJobSchedulingService client;

        public JobSchedulingServiceTests(RunningService service)
        {
            client = service.Client;
        }

        [Fact]
        public void ScheduledJobReportsProgressAndHandsItsResultOutInEachKind()
        {
            Guid direct = client.ScheduleJob(Job("<TestJob><Progress>nodes 1-10</Progress><Output>map-direct</Output></TestJob>", "Direct"));
            Guid local = client.ScheduleJob(Job("<TestJob><Output>map-local</Output></TestJob>", "Local"));
            Guid remote = client.ScheduleJob(Job("<TestJob><Output>map-remote</Output></TestJob>", "Remote"));
            Guid streamed = client.ScheduleJob(Job("<TestJob><Output Repeat=\"20000\">map-big</Output></TestJob>", null));

            Assert.Equal(JobStatus.Completed, WaitForEnd(direct));
            Assert.Equal(new[] { "nodes 1-10" }, client.GetJobProgressRecords(direct, 0));
            Assert.Empty(client.GetJobProgressRecords(direct, 1));
            Assert.Equal("map-direct", Read(Assert.IsType<ScheduledJobDirectResult>(client.GetJobResult(direct, false))));

            Assert.Equal(JobStatus.Completed, WaitForEnd(local));
            Assert.Equal("map-local", Read(Assert.IsType<ScheduledJobLocalResult>(client.GetJobResult(local, false))));

            Assert.Equal(JobStatus.Completed, WaitForEnd(remote));
            var remoteResult = Assert.IsType<ScheduledJobRemoteResult>(client.GetJobResult(remote, false));
            Assert.Equal("net.tcp://127.0.0.1:17811/NTM/StreamedDataService", remoteResult.Endpoint.Uri.ToString());
            Assert.Equal("map-remote", Read(remoteResult));

            Assert.Equal(JobStatus.Completed, WaitForEnd(streamed));
            Assert.Equal(20000 * "map-big".Length, Read(client.GetJobResult(streamed, false)).Length);
        }

        private static ScheduledJob Job(string configuration, string resultType)
        {
            return new ScheduledJob(new JobDescription { TypeName = TestJobType, JobDetailConfiguration = configuration }, TimeSpan.Zero, null, resultType);
        }

        private JobStatus WaitForEnd(Guid jobId)
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(90);
            JobStatus status;
            while ((status = client.GetJobStatus(jobId)) != JobStatus.Completed && status != JobStatus.Failed && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(200);
            }
            return status;
        }

        private static string Read(ScheduledJobResultBase result)
        {
            using (var reader = new StreamReader(result.GetJobResults()))
                return reader.ReadToEnd();
        }

        public sealed class RunningService : IDisposable
        {
            private readonly ElroZaService service = new ElroZaService();

            public RunningService()
            {
                Assert.True(service.Start());
                Client = service.CreateClient();
            }

            public IJobSchedulingService Client { get; private set; }

            public void Dispose()
            {
                service.Stop();
                service.Dispose();
            }
        }
    }
}
