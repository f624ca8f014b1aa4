/*
 * Tests how the job engine's agent support treats finished-job results when storage fails for a
 * moment. OriginDal keeps job origins in memory and throws a TimeoutException when asked for one
 * chosen job's origin. Fake<T> implements a whole interface through a RealProxy and one lambda,
 * passing any exception the lambda throws back to the caller. The first test checks that a batch
 * is not marked processed and keeps its origins. The second delivers the same message twice and
 * checks that only the retry takes the result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.AgentManagement.Messaging.Contract;
using ValteMex.JobEngine.AgentSupport;
using ValteMex.JobEngine.AgentSupport.MethodParameters;
using ValteMex.JobEngine.Routing;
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
            /// <summary>
            /// Defaults to Guid.Empty, which no job here uses, so no origin read fails until this
            /// is set.
            /// </summary>
            public Guid Unreadable { get; set; }

            public void RegisterJobOrigin(Guid jobId, string originAddress) => Origins[jobId] = originAddress;

            /// <summary>
            /// Only the chosen ID throws the TimeoutException. Any unregistered ID throws
            /// KeyNotFoundException from the dictionary indexer.
            /// </summary>
            public string GetJobOrigin(Guid jobId) => jobId == Unreadable ? throw new TimeoutException("database is locked") : Origins[jobId];

            public void RemoveJobOrigin(Guid jobId) => Origins.Remove(jobId);

            public void RemoveJobsOrigin(Guid[] jobIds) => Array.ForEach(jobIds, RemoveJobOrigin);

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// Answers every call on an interface through one function; the interfaces here are too wide to write out.
        /// </summary>
        private class Fake<T> : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> answer;

            public Fake(Func<IMethodCallMessage, object> answer) : base(typeof(T)) => this.answer = answer;

            public T Object => (T)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                try
                {
                    // The lambda's value becomes the return value. Null serves for void methods,
                    // and no out arguments are returned.
                    return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
                }
                catch (Exception ex)
                {
                    // Wrapping the exception makes the transparent proxy rethrow it, as if the
                    // interface method itself had thrown.
                    return new ReturnMessage(ex, call);
                }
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
            // The sender always answers with a valid response carrying true, so reading the
            // unreadable origin is the only failure in this batch.
            var processor = new JobResultsProcessor(message => Task.FromResult(MessageHelper.CreateValidResponse(message, true)), dal, new AgentSupportSettings());

            // The batch holds one readable and one unreadable job. One failed origin read is
            // enough for the batch to come back unprocessed.
            bool processed = processor.ProcessResults(new Uri("net.pipe://localhost/poller"), new[] { sent, unread }, new ScheduledJobStore(new InMemoryScheduledJobDal()));

            // Kept results are offered again, and the job's origin is still there to send them to.
            Assert.False(processed);
            Assert.Equal("agent-1", dal.Origins[unread.ScheduledJobId]);
        }

        [Fact]
        public void AFinishedJobThatFailedToBeTakenIsTakenWhenTheAgentSendsItAgain()
        {
            int taken = 0;
            bool busy = true;
            // The first AddRemoteResult call clears busy and throws. Every later call succeeds.
            // The counter is bumped only after the throw check, so only successful takes are
            // counted.
            var scheduler = new Fake<IJobSchedulerInternal>(call =>
            {
                if (call.MethodName == "AddRemoteResult" && busy)
                {
                    busy = false;
                    throw new TimeoutException("database is locked");
                }
                taken += call.MethodName == "AddRemoteResult" ? 1 : 0;
                return null;
            });
            // Every router call returns the same scheduler fake, whatever job it is asked about.
            var router = new Fake<IJobRouterEngine>(call => scheduler.Object);
            var subscriber = new JobEngineMessageSubscriber(router.Object, new Fake<IMessagingServiceProxy>(call => null).Object, 1,
                new Fake<IRouterTrackingStoreCache>(call => null).Object, new AgentSupportSettings());
            var processed = new AutoResetEvent(false);
            // MessageProcessed marks each delivery as handled. Waiting on it after each send
            // ensures the retry is sent only after the first attempt has finished.
            subscriber.MessageProcessed += (sender, e) => processed.Set();
            var finished = new FinishedJobInfo(Guid.NewGuid(), DateTime.UtcNow, null, new JobResult(Guid.NewGuid(), JobState.Complete));
            string data = MessageHelper.ToMessageData(new ProcessFinishedJobsParameters(new Uri("net.tcp://127.0.0.1:1/poller"), new[] { new FinishedJobWithResultsTTL(finished, TimeSpan.FromMinutes(5)) }));

            // The first delivery gets the Error response; the agent then sends the same results again.
            for (int i = 0; i < 2; i++)
            {
                subscriber.ReceiveMessage(new Message("JobEngine", "poller", "JobEngine", "ProcessFinishedJobs", data) { SourceEndpointId = "agent-1" });
                // A 10 second limit turns a delivery that never completes into a test failure
                // instead of a hang.
                Assert.True(processed.WaitOne(10000));
            }
            subscriber.Dispose();

            // Exactly one take: the failed first attempt is not counted, and the retry is.
            Assert.Equal(1, taken);
        }
    }
}
