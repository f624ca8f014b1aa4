using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using ValteMex.NTM.JobSchedulingService.Contract;
using ValteMex.TestSupport;

namespace ElroZa.Tests
{
    /// <summary>
    /// Runs a copy of the built service with "mono-service ElroZa.exe", its store and results in a
    /// folder of its own and this test assembly installed as a job plug-in. The service runs a job
    /// engine, so it holds the machine-wide engine lock while it lives.
    /// </summary>
    public sealed class ElroZaService : IDisposable
    {
        private const string SchedulingServiceAddress = "net.tcp://127.0.0.1:17810/NTM/JobSchedulingService";

        private readonly Socket engineLock = JobEngineService.Lock();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ElroZaTest-" + Guid.NewGuid().ToString("N"));
        private readonly string serviceFolder;
        private Process process;

        public ElroZaService()
        {
            serviceFolder = Path.Combine(folder, "service");
            string build = AppDomain.CurrentDomain.BaseDirectory;
            TestHost.Copy(build, serviceFolder, null);

            // The job's own assembly is in the plug-in folder; the engine's assemblies are resolved
            // from the service folder.
            JobEngineService.InstallPlugin(serviceFolder, "TestPlugin", "ElroZa.Tests", build, file => file == "ElroZa.Tests.dll",
                new XElement("assemblyResolvePath", serviceFolder));

            string config = Path.Combine(serviceFolder, "ElroZa.exe.config");
            XDocument document = XDocument.Load(config);
            XElement appSettings = document.Root.Element("appSettings");
            appSettings.Elements().Single(n => (string)n.Attribute("key") == "ConnectionString")
                .SetAttributeValue("value", "Data Source=" + Path.Combine(folder, "data", "JEv2Storage.db") + ";BinaryGUID=False");
            appSettings.Elements().Single(n => (string)n.Attribute("key") == "MapfilesStorage")
                .SetAttributeValue("value", Path.Combine(folder, "data", "Results"));
            document.Save(config);
        }

        public Process Process
        {
            get { return process; }
        }

        public string Log
        {
            get
            {
                using (var stream = new FileStream(Path.Combine(serviceFolder, "Logs", "ElroZa.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Returns once the service listens, or false when its process ended first.
        /// </summary>
        public bool Start(string arguments = "")
        {
            // mono-service refuses to start while the lock file of a service that ended without
            // stopping is still there.
            string lockFile = Path.Combine(folder, "ElroZa.lock");
            File.Delete(lockFile);
            process = TestHost.Start("mono-service",
                string.Format("--no-daemon -d:{0} -l:{1} {2} {3}", serviceFolder, lockFile, Path.Combine(serviceFolder, "ElroZa.exe"), arguments));

            DateTime deadline = DateTime.UtcNow.AddSeconds(60);
            while (!TestHost.Listens(17810))
            {
                if (process.WaitForExit(200))
                    return false;
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("The service did not start.");
            }
            return true;
        }

        /// <summary>
        /// Stops the service the way the service manager does, with SIGTERM.
        /// </summary>
        public void Stop()
        {
            if (process != null && !process.HasExited)
            {
                Process.Start("kill", "-TERM " + process.Id).WaitForExit();
                if (!process.WaitForExit(30000))
                    process.Kill();
                process.WaitForExit();
            }
        }

        public IJobSchedulingService CreateClient()
        {
            return new ChannelFactory<IJobSchedulingService>(
                new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 67108864, ReaderQuotas = XmlDictionaryReaderQuotas.Max }, SchedulingServiceAddress).CreateChannel();
        }

        public void Dispose()
        {
            TestHost.Stop(process);
            Directory.Delete(folder, true);
            engineLock.Dispose();
        }
    }
}
