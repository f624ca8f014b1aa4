/*
 * Hosts a net.tcp callback endpoint on a free loopback port and queues every finished-job record
 * the engine sends into a blocking collection, where tests can wait for them. Progress reports are
 * ignored.
 */
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using ValteMex.JobEngine;

namespace ValteMex.TestSupport
{
    /// <summary>
    /// Listens at a notification address on 127.0.0.1 for the finished jobs the engine reports.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class JobEventsListener : IJobSchedulerEvents, IDisposable
    {
        private readonly ServiceHost host;

        public JobEventsListener()
        {
            // FreePort gives a port that was free when it was probed; the host binds it when it is
            // opened below.
            Address = new Uri(string.Format("net.tcp://127.0.0.1:{0}/jobevents", TestHost.FreePort()));
            // Passing this instance to ServiceHost needs the single-instance mode set on the
            // class. With multiple concurrency, callbacks can arrive on several threads at once.
            host = new ServiceHost(this);
            host.AddServiceEndpoint(typeof(IJobSchedulerEvents), new NetTcpBinding(SecurityMode.None), Address);
            host.Open();
        }

        public Uri Address { get; private set; }

        /// <summary>
        /// BlockingCollection is thread-safe for the concurrent callbacks and lets a test block on
        /// Take until a job arrives.
        /// </summary>
        public BlockingCollection<FinishedJobInfo> FinishedJobs { get; } = new BlockingCollection<FinishedJobInfo>();

        public void OnJobFinished(FinishedJobInfo[] jobFinishedInfo)
        {
            foreach (var job in jobFinishedInfo)
                FinishedJobs.Add(job);
        }

        public void OnJobProgress(JobProgress[] jobProgress)
        {
        }

        /// <summary>
        /// Closing the host stops the endpoint. Records already queued stay readable.
        /// </summary>
        public void Dispose()
        {
            host.Close();
        }
    }
}
