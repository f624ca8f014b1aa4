/*
 * Each test starts its own engine service through JobEngineService, on port 17777 with this
 * assembly as its plug-in. The tests talk to it through the IJobScheduler client it creates. They
 * cover a job run reported to a JobEventsListener, stored jobs surviving a restart, updating and
 * removing jobs, the engine's faults, policies and clearing a namespace. The last test runs the
 * engine as an agent plug-in, with AgentHost framing messages in place of the agent.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using ValteMex.Agent.Plugin.Contract;
using ValteMex.JobEngine;
using ValteMex.TestSupport;
using Xunit;

namespace ValteMex.JobEngineService.v2.Tests
{
    public class JobEngineServiceTests
    {
        /// <summary>
        /// TestJob comes from this assembly, installed as the plug-in, so the engine can resolve
        /// this type name.
        /// </summary>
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
                // The credential is encrypted with the service's own public key, so the engine can
                // decrypt it and pass it to the job.
                rsa.FromXmlString(client.GetPublicKey());
                var data = new XmlDocument();
                data.LoadXml("<user>scott</user>");
                var job = new ScheduledJob(
                    new JobDescription { TypeName = TestJobType, JobDetailConfiguration = "hello", Credential = new Credential(data.DocumentElement, "test", rsa) },
                    TimeSpan.Zero, listener.Address.ToString(), "state-1");

                Guid jobId = client.AddJob(job);

                FinishedJobInfo finished;
                // This waits up to 90 seconds for the engine to report the finished job.
                Assert.True(listener.FinishedJobs.TryTake(out finished, TimeSpan.FromSeconds(90)));
                Assert.Equal(jobId, finished.ScheduledJobId);
                Assert.Equal("state-1", finished.State);
                Assert.Equal(JobState.Complete, finished.Result.State);
                Assert.True(finished.Result.IsResultStreamed);
                // The job's result streams carry back its configuration and its decrypted
                // credential, showing both reached the job.
                Assert.Equal("hello", ReadStream(client, finished.Result.JobId, "config"));
                var credential = new XmlDocument();
                credential.LoadXml(ReadStream(client, finished.Result.JobId, "credential"));
                Assert.Equal("user", credential.DocumentElement.LocalName);
                Assert.Equal("scott", credential.DocumentElement.InnerText);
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
                    // An hour's initial wait keeps the job from running while the test lists and
                    // changes it.
                    InitialWait = TimeSpan.FromHours(1)
                };
                Guid jobId = client.AddJob(job);

                service.Stop();
                // The job is read back after a full stop and start, so it must come from the
                // store. A new client is made for the new process.
                service.Start();
                client = service.CreateClient();

                ScheduledJobInfo listed = client.EnumerateScheduledJobs().Single(n => n.Id == jobId);
                Assert.Equal(TimeSpan.FromHours(1), listed.ScheduledJob.Frequency);

                job.Frequency = TimeSpan.FromHours(2);
                client.UpdateJob(jobId, job, false);
                Assert.Equal(TimeSpan.FromHours(2), client.EnumerateScheduledJobs().Single(n => n.Id == jobId).ScheduledJob.Frequency);

                client.RemoveJob(jobId);
                Assert.DoesNotContain(client.EnumerateScheduledJobs(), n => n.Id == jobId);
                // Removing the same id again raises JobNotFoundFault.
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

                // An unparseable result address raises InvalidScheduledJobFault.
                Assert.Throws<FaultException<InvalidScheduledJobFault>>(() =>
                    client.AddJob(new ScheduledJob(new JobDescription { TypeName = TestJobType }, TimeSpan.Zero, "not an address", null)));
                // A type name no installed plug-in provides raises MissingPluginFault.
                Assert.Throws<FaultException<MissingPluginFault>>(() =>
                    client.AddJob(new ScheduledJob(new JobDescription { TypeName = "Some.Job, Some.Plugin" }, TimeSpan.Zero, "net.tcp://127.0.0.1:17791/jobevents", null)));
                Assert.Throws<FaultException<JobNotFoundFault>>(() => client.CancelJob(Guid.NewGuid()));
            }
        }

        [Fact]
        public void PoliciesAndProductJobsAreManaged()
        {
            using (var service = new JobEngineService())
            {
                service.Start();
                IJobScheduler client = service.CreateClient();

                var policy = new XmlDocument();
                policy.LoadXml("<policy id='p1' />");
                client.AddPolicy(policy.DocumentElement);
                Assert.True(client.PolicyExists("p1"));

                client.AddJob(new ScheduledJob(new JobDescription { TypeName = TestJobType, JobNamespace = "product" }, TimeSpan.FromHours(1), "net.tcp://127.0.0.1:17791/jobevents", null)
                {
                    InitialWait = TimeSpan.FromHours(1)
                });
                client.Clear("product");
                // The list is empty after clearing "product", since this was the only job
                // scheduled.
                Assert.Empty(client.EnumerateScheduledJobs());
            }
        }

        [Fact]
        public void AsAgentPluginTheEngineRunsTheJobsItsPollerSends()
        {
            using (var host = new AgentHost())
            using (var service = new JobEngineService())
            {
                service.StartInAgentMode(host.Endpoint);
                // The engine connects out to the host's endpoint, and the host must accept within
                // 60 seconds.
                host.Accept(TimeSpan.FromSeconds(60));

                // The hello data is "agent-1;ams-1", and the engine's RegisterAgentEngine reply is
                // addressed to ams-1, the second field.
                host.Send(new Message("Agent", "agent-1", "JobEngine", "infraHello", "agent-1;ams-1"));
                Message register = host.Receive(n => n.MessageType == "RegisterAgentEngine", TimeSpan.FromSeconds(60));
                Assert.Equal("ams-1", register.TargetEndpointId);

                var job = new ScheduledJob(new JobDescription { TypeName = TestJobType, JobDetailConfiguration = "from poller" }, TimeSpan.Zero, "net.tcp://127.0.0.1:17793/poller", "state-2");
                // The job goes as JSON with TypeNameHandling.Auto inside an AddJob message. Its
                // SourceEndpointId names the poller that should get the result.
                var addJob = new Message("JobEngine", "agent-1", "JobEngine", "AddJob", JsonConvert.SerializeObject(job, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto }))
                {
                    SourceEndpointId = "poller-1"
                };
                host.Send(addJob);
                // The reply is matched by the id of the request. On failure MessageData is shown
                // as the assert message; on success it holds the job id as JSON.
                Message added = host.Receive(n => n.ResponseToMessageId == addJob.MessageId, TimeSpan.FromSeconds(60));
                Assert.True(added.ResponseStatus == MessageResponseStatus.Success.ToString(), added.MessageData);
                Guid jobId = JsonConvert.DeserializeObject<Guid>(added.MessageData);

                // The result goes back to the poller the job came from.
                Message finished = host.Receive(n => n.MessageType == "ProcessFinishedJobs", TimeSpan.FromSeconds(90));
                Assert.Equal("poller-1", finished.TargetEndpointId);
                Assert.Contains(jobId.ToString(), finished.MessageData);
                // Acknowledging with success and "true" answers the engine's request for this
                // result.
                host.Send(finished.GetResponseMessage(MessageResponseStatus.Success, "true"));
            }
        }

        private static string ReadStream(IJobScheduler client, Guid jobId, string streamName)
        {
            using (Stream stream = client.GetJobResultStream(jobId, streamName))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                // The stream is read as UTF-8 text.
                return reader.ReadToEnd();
            }
        }
    }
}
