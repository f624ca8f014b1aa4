using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using ValteMex.JobEngine;

namespace ValteMex.VIM.VMware.Jobs.Tests
{
    /// <summary>
    /// Listens at a notification address on 127.0.0.1 for the finished jobs the engine reports.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class JobEventsListener : IJobSchedulerEvents, IDisposable
    {
        private readonly ServiceHost host;

        public JobEventsListener()
        {
            Address = new Uri(string.Format("net.tcp://127.0.0.1:{0}/jobevents", FreePort()));
            host = new ServiceHost(this);
            host.AddServiceEndpoint(typeof(IJobSchedulerEvents), new NetTcpBinding(SecurityMode.None), Address);
            host.Open();
        }

        public Uri Address { get; private set; }

        public BlockingCollection<FinishedJobInfo> FinishedJobs { get; } = new BlockingCollection<FinishedJobInfo>();

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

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
