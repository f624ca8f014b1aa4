using System;
using System.IO;
using System.Linq;
using System.Threading;
using ValteMex.JobEngine;
using ValteMex.TestSupport;

namespace ValteMex.Orion.Discovery.Job.Tests
{
    /// <summary>
    /// The job engine service with its router on port 17797, the discovery job installed as a
    /// plug-in and the WMI stand-in answering from the sample host file; listens for the jobs'
    /// results.
    /// </summary>
    public sealed class JobEngineService : TestSupport.JobEngineService
    {
        private readonly SnmpdFixture snmpd = new SnmpdFixture();
        private readonly JobEventsListener listener = new JobEventsListener();

        public JobEngineService()
            : base(AppDomain.CurrentDomain.BaseDirectory, 17797)
        {
            // The engine supplies its own assembly to the plug-in's application domain.
            string pluginFolder = InstallPlugin(ServiceFolder, "Discovery", "ValteMex.Orion.Discovery.Job", AppDomain.CurrentDomain.BaseDirectory,
                file => !Path.GetFileName(file).StartsWith("ValteMex.JobEngine.", StringComparison.Ordinal));
            Environment["WMI_HOST_FILE"] = Path.Combine(pluginFolder, "wmi-host.xml");
            // The plug-in's application domain runs shadow copies of its assemblies; its native
            // stand-ins (libkernel32.so, Iphlpapi.so, libeay32.so) stay in the plug-in folder.
            Environment["LD_LIBRARY_PATH"] = pluginFolder;
            Start();
        }

        public Uri Address
        {
            get { return listener.Address; }
        }

        /// <summary>
        /// Waits for the result of the scheduled job; results of other jobs are kept for their own
        /// callers.
        /// </summary>
        public FinishedJobInfo WaitForResult(Guid scheduledJobId)
        {
            DateTime deadline = DateTime.UtcNow.AddMinutes(3);
            while (DateTime.UtcNow < deadline)
            {
                FinishedJobInfo finished = listener.FinishedJobs.FirstOrDefault(f => f.ScheduledJobId == scheduledJobId);
                if (finished != null)
                    return finished;
                Thread.Sleep(200);
            }
            throw new TimeoutException("The job engine did not finish the job.");
        }

        public override void Dispose()
        {
            listener.Dispose();
            base.Dispose();
            snmpd.Dispose();
        }
    }
}
