using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using ValteMex.JobEngine;

namespace ValteMex.Orion.Discovery.Job.Tests
{
    /// <summary>
    /// Runs a copy of the built job engine service ("mono SWJobEngineSvc2.exe") with its data in a
    /// folder of its own, its router on port 17797, the discovery job installed as a plug-in and
    /// the WMI stand-in answering from the sample host file; listens for the jobs' results.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class JobEngineService : IJobSchedulerEvents, IDisposable
    {
        private const int Port = 17797;

        private readonly string folder = Path.Combine(Path.GetTempPath(), "DiscoveryJobTest-" + Guid.NewGuid().ToString("N"));
        private readonly SnmpdFixture snmpd = new SnmpdFixture();
        private readonly Process process;
        private readonly ServiceHost listener;

        public JobEngineService()
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            string serviceFolder = Path.Combine(folder, "service");
            string pluginFolder = Path.Combine(folder, "discovery");
            foreach (string file in Directory.GetFiles(build, "*", SearchOption.AllDirectories))
            {
                string relative = file.Substring(build.Length).TrimStart(Path.DirectorySeparatorChar);
                Copy(file, Path.Combine(serviceFolder, relative));
                // The engine supplies its own assembly to the plug-in's application domain.
                if (!Path.GetFileName(file).StartsWith("ValteMex.JobEngine.", StringComparison.Ordinal))
                    Copy(file, Path.Combine(pluginFolder, relative));
            }
            Directory.CreateDirectory(Path.Combine(serviceFolder, "plugins"));
            new XElement("plugin",
                new XElement("assemblyName", "ValteMex.Orion.Discovery.Job"),
                new XElement("name", "Discovery"),
                new XElement("rootPath", pluginFolder)).Save(Path.Combine(serviceFolder, "plugins", "Discovery.plugin"));

            string config = Path.Combine(serviceFolder, "SWJobEngineSvc2.exe.config");
            XDocument document = XDocument.Load(config);
            document.Root.Element("appSettings").Add(new XElement("add", new XAttribute("key", "RootDataDirectory"), new XAttribute("value", Path.Combine(folder, "data"))));
            foreach (XAttribute address in document.Descendants("endpoint").Attributes("address"))
                address.Value = address.Value.Replace(":17777/", ":" + Port + "/");
            document.Save(config);

            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(serviceFolder, "SWJobEngineSvc2.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            startInfo.EnvironmentVariables["WMI_HOST_FILE"] = Path.Combine(pluginFolder, "wmi-host.xml");
            // The plug-in's application domain runs shadow copies of its assemblies; its native
            // stand-ins (libkernel32.so, Iphlpapi.so, libeay32.so) stay in the plug-in folder.
            startInfo.EnvironmentVariables["LD_LIBRARY_PATH"] = pluginFolder;
            process = Process.Start(startInfo);
            process.OutputDataReceived += (sender, e) => { };
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            DateTime deadline = DateTime.UtcNow.AddSeconds(60);
            while (!IsListening())
            {
                if (process.HasExited || DateTime.UtcNow > deadline)
                    throw new InvalidOperationException("The job engine service did not start.");
                Thread.Sleep(200);
            }

            var portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            Address = new Uri(string.Format("net.tcp://127.0.0.1:{0}/jobevents", ((IPEndPoint)portFinder.LocalEndpoint).Port));
            portFinder.Stop();
            listener = new ServiceHost(this);
            listener.AddServiceEndpoint(typeof(IJobSchedulerEvents), new NetTcpBinding(SecurityMode.None), Address);
            listener.Open();
        }

        public Uri Address { get; private set; }

        public BlockingCollection<FinishedJobInfo> FinishedJobs { get; } = new BlockingCollection<FinishedJobInfo>();

        public IJobScheduler CreateClient()
        {
            return new ChannelFactory<IJobScheduler>(new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 67108864 },
                string.Format("net.tcp://127.0.0.1:{0}/valtemex/jobengine/router", Port)).CreateChannel();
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
                FinishedJobInfo finished = FinishedJobs.FirstOrDefault(f => f.ScheduledJobId == scheduledJobId);
                if (finished != null)
                    return finished;
                Thread.Sleep(200);
            }
            throw new TimeoutException("The job engine did not finish the job.");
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
            listener.Close();
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
            snmpd.Dispose();
            Directory.Delete(folder, true);
        }

        private static void Copy(string source, string target)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(source, target);
        }

        private static bool IsListening()
        {
            try
            {
                using (new TcpClient("127.0.0.1", Port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
