using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using ValteMex.JobEngine;

namespace ValteMex.JobEngineService.v2.Tests
{
    /// <summary>
    /// Listens at a notification address for the results the engine sends.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class JobEventsListener : IJobSchedulerEvents, IDisposable
    {
        private readonly ServiceHost host;

        public JobEventsListener()
        {
            var portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            int port = ((IPEndPoint)portFinder.LocalEndpoint).Port;
            portFinder.Stop();

            Address = new Uri(string.Format("net.tcp://127.0.0.1:{0}/jobevents", port));
            host = new ServiceHost(this);
            host.AddServiceEndpoint(typeof(IJobSchedulerEvents), new NetTcpBinding(SecurityMode.None), Address);
            host.Open();
        }

        public Uri Address { get; private set; }

        public BlockingCollection<FinishedJobInfo> FinishedJobs { get; } = new BlockingCollection<FinishedJobInfo>();

        public void OnJobFinished(FinishedJobInfo[] jobFinishedInfo)
        {
            foreach (var job in jobFinishedInfo)
                FinishedJobs.Add(job);
        }

        public void OnJobProgress(JobProgress[] jobProgress)
        {
        }

        public void Dispose()
        {
            host.Close();
        }
    }
}
