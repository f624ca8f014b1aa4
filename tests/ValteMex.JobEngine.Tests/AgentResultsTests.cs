using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ValteMex.JobEngine.AgentSupport;
using ValteMex.JobEngine.Scheduling;
using Xunit;

namespace ValteMex.JobEngine.Tests
{
    public class AgentResultsTests
    {
        /// <summary>
        /// Job origins in memory; reading the origin of one chosen job fails, as a busy database does.
        /// </summary>
        private class OriginDal : IScheduledJobOriginDAL
        {
            public Dictionary<Guid, string> Origins { get; } = new Dictionary<Guid, string>();
            public Guid Unreadable { get; set; }

            public void RegisterJobOrigin(Guid jobId, string originAddress) => Origins[jobId] = originAddress;

            /// <summary>
            /// Only the chosen job throws, so one batch mixes a readable origin with an unreadable
            /// one.
            /// </summary>
            public string GetJobOrigin(Guid jobId) => jobId == Unreadable ? throw new TimeoutException("database is locked") : Origins[jobId];

            public void RemoveJobOrigin(Guid jobId) => Origins.Remove(jobId);

            public void RemoveJobsOrigin(Guid[] jobIds) => Array.ForEach(jobIds, RemoveJobOrigin);

            public void Dispose()
            {
            }
        }

        [Fact]
        public void ABatchWithAJobWhoseOriginCouldNotBeReadIsKeptWithItsOrigins()
        {
            var sent = new FinishedJobInfo(Guid.NewGuid(), DateTime.UtcNow, null, new JobResult(Guid.NewGuid(), JobState.Complete));
            var unread = new FinishedJobInfo(Guid.NewGuid(), DateTime.UtcNow, null, new JobResult(Guid.NewGuid(), JobState.Complete));
            var dal = new OriginDal { Unreadable = unread.ScheduledJobId };
            dal.RegisterJobOrigin(sent.ScheduledJobId, "agent-1");
            dal.RegisterJobOrigin(unread.ScheduledJobId, "agent-1");
            // Every message gets a valid response, so reading the origin is the only step that can
            // fail.
            var processor = new JobResultsProcessor(message => Task.FromResult(MessageHelper.CreateValidResponse(message, true)), dal, new AgentSupportSettings());

            // The batch holds both jobs, so the failure of one decides what happens to the whole
            // batch.
            bool processed = processor.ProcessResults(new Uri("net.pipe://localhost/poller"), new[] { sent, unread }, new ScheduledJobStore(new InMemoryScheduledJobDal()));

            // Kept results are offered again, and the job's origin is still there to send them to.
            Assert.False(processed);
            // The unread job's origin must not be removed, or the retried results would have
            // nowhere to go.
            Assert.Equal("agent-1", dal.Origins[unread.ScheduledJobId]);
        }
    }
}
