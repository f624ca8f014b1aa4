using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Xml;
using ValteMex.JobEngine;
using Xunit;

namespace ValteMex.JobEngineService.v2.Tests
{
    public class JobEngineServiceTests
    {
        private static readonly string TestJobType = typeof(TestJob).AssemblyQualifiedName;

        [Fact]
        public void ScheduledJobRunsAndItsResultReachesTheClient()
        {
            using (var service = new JobEngineService())
            using (var listener = new JobEventsListener())
            {
                service.Start();
                IJobScheduler client = service.CreateClient();

                var rsa = new RSACryptoServiceProvider();
                rsa.FromXmlString(client.GetPublicKey());
                var data = new XmlDocument();
                data.LoadXml("<user>scott</user>");
                var job = new ScheduledJob(
                    new JobDescription { TypeName = TestJobType, JobDetailConfiguration = "hello", Credential = new Credential(data.DocumentElement, "test", rsa) },
                    TimeSpan.Zero, listener.Address.ToString(), "state-1");

                Guid jobId = client.AddJob(job);

                FinishedJobInfo finished;
                Assert.True(listener.FinishedJobs.TryTake(out finished, TimeSpan.FromSeconds(90)));
                Assert.Equal(jobId, finished.ScheduledJobId);
                Assert.Equal("state-1", finished.State);
                Assert.Equal(JobState.Complete, finished.Result.State);
                Assert.True(finished.Result.IsResultStreamed);
                Assert.Equal("hello", ReadStream(client, finished.Result.JobId, "config"));
                Assert.Equal("<user>scott</user>", ReadStream(client, finished.Result.JobId, "credential"));
            }
        }

        [Fact]
        public void JobsAreListedUpdatedAndRemovedAndSurviveARestart()
        {
            using (var service = new JobEngineService())
            {
                service.Start();
                IJobScheduler client = service.CreateClient();
                var job = new ScheduledJob(new JobDescription { TypeName = TestJobType }, TimeSpan.FromHours(1), "net.tcp://127.0.0.1:17791/jobevents", "recurring")
                {
                    InitialWait = TimeSpan.FromHours(1)
                };
                Guid jobId = client.AddJob(job);

                service.Stop();
                service.Start();
                client = service.CreateClient();

                ScheduledJobInfo listed = client.EnumerateScheduledJobs().Single(n => n.Id == jobId);
                Assert.Equal(TimeSpan.FromHours(1), listed.ScheduledJob.Frequency);

                job.Frequency = TimeSpan.FromHours(2);
                client.UpdateJob(jobId, job, false);
                Assert.Equal(TimeSpan.FromHours(2), client.EnumerateScheduledJobs().Single(n => n.Id == jobId).ScheduledJob.Frequency);

                client.RemoveJob(jobId);
                Assert.DoesNotContain(client.EnumerateScheduledJobs(), n => n.Id == jobId);
                Assert.Throws<FaultException<JobNotFoundFault>>(() => client.RemoveJob(jobId));
            }
        }

        [Fact]
        public void InvalidJobsAreRefusedWithTheEnginesFaults()
        {
            using (var service = new JobEngineService())
            {
                service.Start();
                IJobScheduler client = service.CreateClient();

                Assert.Throws<FaultException<InvalidScheduledJobFault>>(() =>
                    client.AddJob(new ScheduledJob(new JobDescription { TypeName = TestJobType }, TimeSpan.Zero, "not an address", null)));
                Assert.Throws<FaultException<MissingPluginFault>>(() =>
                    client.AddJob(new ScheduledJob(new JobDescription { TypeName = "Some.Job, Some.Plugin" }, TimeSpan.Zero, "net.tcp://127.0.0.1:17791/jobevents", null)));
            }
        }

        private static string ReadStream(IJobScheduler client, Guid jobId, string streamName)
        {
            using (Stream stream = client.GetJobResultStream(jobId, streamName))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
