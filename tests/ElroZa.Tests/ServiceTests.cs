/*
 * Two xUnit tests run the built service through ElroZaService. The first starts it, stops it with
 * SIGTERM, then starts it with an argument that makes its start fail, checking the log after each
 * step. The second schedules a job whose credential the service cannot decrypt. It then checks
 * that the process ends on its own, that the log reports the removal, and that the job is gone
 * after a restart.
 */
using System;
using System.Security.Cryptography;
using System.Xml;
using ValteMex.JobEngine;
using ValteMex.NTM.JobSchedulingService.Contract;
using ValteMex.NTM.JobSchedulingService.Contract.Enums;
using Xunit;

// Every test runs the service on the same ports.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElroZa.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void ServiceStartsAndStopsAndFailsItsStartWhenAskedTo()
        {
            using (var service = new ElroZaService())
            {
                Assert.True(service.Start());
                service.Stop();
                Assert.Contains("ElroZa service stopped.", service.Log);

                // Start returns false because the process exits before port 17810 listens. Both
                // runs share one folder and log file, so the log now holds the messages of both.
                Assert.False(service.Start("simulate_exception_onstart"));
                Assert.Contains("Exception on start event: " + Environment.NewLine + "System.Exception: simulate_exception_onstart", service.Log);
            }
        }

        [Fact]
        public void CredentialsThatCannotBeDecryptedEndTheServiceAndTheScheduledJobsAreRemoved()
        {
            using (var service = new ElroZaService())
            {
                Assert.True(service.Start());
                var data = new XmlDocument();
                data.LoadXml(new NTMJobCredential { Password = "map-password" }.ToXmlString());
                // The credential is encrypted with a newly generated RSA key rather than the
                // service's public key, which is what makes its decryption fail.
                var job = new ScheduledJob(new JobDescription
                {
                    TypeName = typeof(TestJob).AssemblyQualifiedName,
                    JobDetailConfiguration = "<TestJob><Output>map</Output></TestJob>",
                    Credential = new Credential(data.DocumentElement, NTMJobCredential.Type, new RSACryptoServiceProvider())
                }, TimeSpan.FromHours(1), null, null);
                Guid jobId = service.CreateClient().ScheduleJob(job);

                // No Stop call comes first: the service must end by itself within 60 seconds after
                // the job is scheduled.
                Assert.True(service.Process.WaitForExit(60000));
                Assert.Contains("The decryption of the credentials failed. Scheduled jobs were removed", service.Log);

                Assert.True(service.Start());
                // A new process reports Unknown for the id, so the removal reached the store and
                // not just memory.
                Assert.Equal(JobStatus.Unknown, service.CreateClient().GetJobStatus(jobId));
                service.Stop();
            }
        }
    }
}
