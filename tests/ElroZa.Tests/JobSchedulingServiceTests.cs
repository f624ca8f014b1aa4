/*
 * Runs the job scheduling service end to end against a single service instance, which the
 * RunningService fixture starts once for the whole class and which every test reaches through the
 * same client. Each test schedules TestJob jobs whose XML configuration sets what progress the job
 * reports, how long it waits, whether it fails and what text it writes. WaitFor then polls the
 * job's status until an expected state or a deadline. Read or ReadFailure decodes the result
 * stream. Because all tests share one running service and its store, each test asserts only on the
 * job IDs it scheduled itself.
 */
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
        /// <summary>
        /// The assembly-qualified name lets the engine load TestJob from ElroZa.Tests.dll, the
        /// assembly ElroZaService installs as the plug-in.
        /// </summary>
        private static readonly string TestJobType = typeof(TestJob).AssemblyQualifiedName;

        private readonly IJobSchedulingService client;

        public JobSchedulingServiceTests(RunningService service)
        {
            // Comes from the class fixture, so every test uses the same open channel to the same
            // service.
            client = service.Client;
        }

        [Fact]
        public void ScheduledJobReportsProgressAndHandsItsResultOutInEachKind()
        {
            // All four jobs are scheduled before the test waits on any of them; each is then
            // awaited and checked in turn. The last argument asks for the Direct, Local or Remote
            // result kind, and null leaves the kind unset.
            Guid direct = client.ScheduleJob(Job("<TestJob><Progress>nodes 1-10</Progress><Output>map-direct</Output></TestJob>", "Direct"));
            Guid local = client.ScheduleJob(Job("<TestJob><Output>map-local</Output></TestJob>", "Local"));
            Guid remote = client.ScheduleJob(Job("<TestJob><Output Repeat=\"20000\">map-remote</Output></TestJob>", "Remote"));
            Guid streamed = client.ScheduleJob(Job("<TestJob><Output Repeat=\"20000\">map-big</Output></TestJob>", null));

            Assert.Equal(JobStatus.Completed, WaitForEnd(direct));
            // The single progress record is returned when reading from index 0. Reading from index
            // 1, past that record, returns nothing.
            Assert.Equal(new[] { "nodes 1-10" }, client.GetJobProgressRecords(direct, 0));
            Assert.Empty(client.GetJobProgressRecords(direct, 1));
            Assert.Equal("map-direct", Read(Assert.IsType<ScheduledJobDirectResult>(client.GetJobResult(direct, false))));

            Assert.Equal(JobStatus.Completed, WaitForEnd(local));
            Assert.Equal("map-local", Read(Assert.IsType<ScheduledJobLocalResult>(client.GetJobResult(local, false))));

            Assert.Equal(JobStatus.Completed, WaitForEnd(remote));
            var remoteResult = Assert.IsType<ScheduledJobRemoteResult>(client.GetJobResult(remote, false));
            // The remote result points at a separate streamed-data endpoint on port 17811, not at
            // the scheduling service's port 17810.
            Assert.Equal("net.tcp://127.0.0.1:17811/NTM/StreamedDataService", remoteResult.Endpoint.Uri.ToString());
            // Repeat="20000" makes TestJob write "map-remote" 20000 times: 20000 × 10 = 200000
            // characters.
            Assert.Equal(20000 * "map-remote".Length, Read(remoteResult).Length);

            Assert.Equal(JobStatus.Completed, WaitForEnd(streamed));
            // For the job with no requested kind, only the content is checked, not the result
            // type: 20000 × 7 = 140000 characters.
            Assert.Equal(20000 * "map-big".Length, Read(client.GetJobResult(streamed, false)).Length);
        }

        [Fact]
        public void JobsAreCanceledUpdatedCopiedAndRemovedWithTheirResults()
        {
            // The 60000 ms Wait keeps the job running. Waiting for InProcess first makes CancelJob
            // reach a job that has already started, and TestJob's Cancel then ends the wait early,
            // so "never" is not written.
            Guid running = client.ScheduleJob(Job("<TestJob><Progress>started</Progress><Wait>60000</Wait><Output>never</Output></TestJob>", null));
            Assert.Equal(JobStatus.InProcess, WaitFor(running, JobStatus.InProcess));
            client.CancelJob(running);
            Assert.Equal(JobStatus.Failed, WaitForEnd(running));
            // The test expects a canceled job to end as Failed, with a failure result whose
            // message is exactly "Canceled".
            Assert.Equal("Canceled", ReadFailure(client.GetJobResult(running, false)).ErrorMessage);

            ScheduledJob recurring = Job("<TestJob><Output>v1</Output></TestJob>", null);
            // The one-hour initial wait keeps the job Scheduled, which the next status check
            // relies on. Updating with true is what this test expects to make the v2 configuration
            // run within WaitForEnd's 90 seconds.
            recurring.Frequency = TimeSpan.FromHours(1);
            recurring.InitialWait = TimeSpan.FromHours(1);
            Guid jobId = client.ScheduleJob(recurring);
            Assert.Equal(JobStatus.Scheduled, client.GetJobStatus(jobId));
            recurring.Job.JobDetailConfiguration = "<TestJob><Output>v2</Output></TestJob>";
            client.UpdateJob(jobId, recurring, true);
            Assert.Equal(JobStatus.Completed, WaitForEnd(jobId));
            Assert.Equal("v2", Read(client.GetJobResult(jobId, false)));

            // The copy gets a new ID and stays Scheduled, so it does not run within this test.
            Guid copyId = client.CopyScheduledJob(jobId);
            Assert.NotEqual(jobId, copyId);
            Assert.Equal(JobStatus.Scheduled, client.GetJobStatus(copyId));

            client.RemoveJobResults(jobId);
            Assert.Empty(client.GetAllJobResults(jobId));
            // With every result removed, GetJobResult returns null rather than throwing.
            Assert.Null(client.GetJobResult(jobId, false));

            client.RemoveJobs(new[] { jobId, copyId });
            Assert.Equal(JobStatus.Unknown, client.GetJobStatus(jobId));
            Assert.Equal(JobStatus.Unknown, client.GetJobStatus(copyId));
            // Once a job is removed, its status reads Unknown and updating it faults with
            // JobNotFoundFault.
            Assert.Throws<FaultException<JobNotFoundFault>>(() => client.UpdateJob(jobId, recurring, false));
        }

        [Fact]
        public void HistoryRecordBecomesTheJobsLatestResultAndCleaningKeepsOnlyIt()
        {
            Guid jobId = client.ScheduleJob(Job("<TestJob><Output>map</Output></TestJob>", null));
            Assert.Equal(JobStatus.Completed, WaitForEnd(jobId));

            // The history record adds a second result to the completed job, so two results are
            // counted next.
            client.AddLastHistoryRecord(jobId, new[] { new DiscoveredNodeEntry { IPAddress = "10.0.0.1", HostName = "core-1" } }, "secret");

            Assert.Equal(2, client.GetAllJobResults(jobId).Count());
            // Reading with true returns the history record as a local result carrying the
            // password. Its stream holds the node list serialized with DataContractSerializer.
            // After this read, only one result is left.
            var history = Assert.IsType<ScheduledJobLocalResult>(client.GetJobResult(jobId, true));
            Assert.Equal("secret", history.Password);
            using (Stream stream = history.GetJobResults())
            {
                var nodes = (List<DiscoveredNodeEntry>)new DataContractSerializer(typeof(List<DiscoveredNodeEntry>)).ReadObject(stream);
                Assert.Equal("core-1", nodes.Single(n => n.IPAddress == "10.0.0.1").HostName);
            }
            Assert.Single(client.GetAllJobResults(jobId));
        }

        [Fact]
        public void JobCredentialEncryptedWithThePublicKeyReachesTheJob()
        {
            // The service's public key arrives as RSA XML. The credential is encrypted with it,
            // and TestJob writes the decrypted Password instead of its Output, which is why the
            // output is "unused".
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(client.GetPublicKey());
            var credential = new NTMJobCredential { Password = "map-password" };
            credential.Credentials.Add(new SnmpCredentialsV2 { Community = "public" });
            var data = new XmlDocument();
            data.LoadXml(credential.ToXmlString());
            ScheduledJob job = Job("<TestJob><Output>unused</Output></TestJob>", null);
            job.Job.Credential = new Credential(data.DocumentElement, NTMJobCredential.Type, rsa);

            Guid jobId = client.ScheduleJob(job);

            Assert.Equal(JobStatus.Completed, WaitForEnd(jobId));
            Assert.Equal("map-password", Read(client.GetJobResult(jobId, false)));
        }

        [Fact]
        public void FailedJobKeepsTheEnginesErrorAsItsResult()
        {
            Guid jobId = client.ScheduleJob(Job("<TestJob><Fail>no route to 10.0.0.1</Fail></TestJob>", "Local"));

            Assert.Equal(JobStatus.Failed, WaitForEnd(jobId));
            // TestJob throws with the Fail text. Contains, unlike Equal, only requires that text
            // to appear somewhere in the stored error message.
            Assert.Contains("no route to 10.0.0.1", ReadFailure(client.GetJobResult(jobId, false)).ErrorMessage);
        }

        [Fact]
        public void StreamedDataIsServedOnlyForTheJobsRemoteResults()
        {
            Guid jobId = client.ScheduleJob(Job("<TestJob><Output>map</Output></TestJob>", "Remote"));
            Assert.Equal(JobStatus.Completed, WaitForEnd(jobId));
            var result = (ScheduledJobRemoteResult)client.GetJobResult(jobId, false);
            // The streamed channel targets the endpoint taken from the job's remote result. Asking
            // it for the file with a random job ID, instead of this job's, must fault.
            IStreamedDataService streamedData = new ChannelFactory<IStreamedDataService>(new NetTcpBinding { TransferMode = TransferMode.Streamed }).CreateChannel(result.Endpoint);

            Assert.Throws<FaultException>(() => streamedData.GetStreamedData(Guid.NewGuid(), result.FilePath));
        }

        private static ScheduledJob Job(string configuration, string resultType)
        {
            // Every job runs TestJob; tests differ only in the configuration XML, the requested
            // result kind and the fields they set afterwards.
            return new ScheduledJob(new JobDescription { TypeName = TestJobType, JobDetailConfiguration = configuration }, TimeSpan.Zero, null, resultType);
        }

        private JobStatus WaitForEnd(Guid jobId)
        {
            return WaitFor(jobId, JobStatus.Completed, JobStatus.Failed);
        }

        private JobStatus WaitFor(Guid jobId, params JobStatus[] statuses)
        {
            // Polls every 200 ms for up to 90 seconds. On timeout it returns the last status read,
            // so the caller's assertion fails showing that status instead of hanging.
            DateTime deadline = DateTime.UtcNow.AddSeconds(90);
            JobStatus status;
            while (!statuses.Contains(status = client.GetJobStatus(jobId)) && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(200);
            }
            return status;
        }

        private static JobFailedResult ReadFailure(ScheduledJobResultBase result)
        {
            // A failed job's result stream holds a JobFailedResult serialized with
            // DataContractSerializer.
            using (Stream stream = result.GetJobResults())
                return (JobFailedResult)new DataContractSerializer(typeof(JobFailedResult)).ReadObject(stream);
        }

        private static string Read(ScheduledJobResultBase result)
        {
            // A successful result's stream holds the UTF-8 text TestJob wrote, which StreamReader
            // decodes by default.
            using (var reader = new StreamReader(result.GetJobResults()))
                return reader.ReadToEnd();
        }

        public sealed class RunningService : IDisposable
        {
            private readonly ElroZaService service = new ElroZaService();

            public RunningService()
            {
                // Start returns false if the service process exits before it listens, so the
                // fixture fails here instead of every test failing later on the client.
                Assert.True(service.Start());
                Client = service.CreateClient();
            }

            public IJobSchedulingService Client { get; private set; }

            public void Dispose()
            {
                // Stop sends SIGTERM and waits for the process to exit before Dispose deletes the
                // service folder and releases the engine lock.
                service.Stop();
                service.Dispose();
            }
        }
    }
}
