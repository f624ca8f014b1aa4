using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using ValteMex.JobEngine;

namespace ValteMex.TestSupport
{
    /// <summary>
    /// Runs a copy of the built job engine service ("mono SWJobEngineSvc2.exe") with its data in a folder of its own and
    /// its router on the given port of 127.0.0.1. Job engines on one machine share its scheduler result cache and key
    /// container, so each test engine holds the machine-wide engine lock while it lives.
    /// </summary>
    public class JobEngineService : IDisposable
    {
        private const int LockPort = 17800;

        private readonly Socket engineLock = Lock();
        private readonly int port;
        private Process process;

        public JobEngineService(string build, int port)
        {
            this.port = port;
            Folder = Path.Combine(Path.GetTempPath(), "JobEngineServiceTest-" + Guid.NewGuid().ToString("N"));
            TestHost.Copy(build, ServiceFolder, null);

            string config = Path.Combine(ServiceFolder, "SWJobEngineSvc2.exe.config");
            XDocument document = XDocument.Load(config);
            document.Root.Element("appSettings").Add(
                new XElement("add", new XAttribute("key", "RootDataDirectory"), new XAttribute("value", Path.Combine(Folder, "data"))),
                new XElement("add", new XAttribute("key", "DataDirectory"), new XAttribute("value", Path.Combine(Folder, "data", "Data"))));
            foreach (XAttribute address in document.Descendants("endpoint").Attributes("address"))
                address.Value = address.Value.Replace(":17777/", ":" + port + "/");
            document.Save(config);
        }

        /// <summary>
        /// The folder of this engine's files; the service is in its "service" folder.
        /// </summary>
        public string Folder { get; }

        public string ServiceFolder
        {
            get { return Path.Combine(Folder, "service"); }
        }

        /// <summary>
        /// Variables the service starts with, beside MONO_IOMAP=all.
        /// </summary>
        public Dictionary<string, string> Environment { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Starts the service and returns once its router listens.
        /// </summary>
        public void Start()
        {
            StartProcess(string.Empty);
            TestHost.WaitForListener(port, process);
        }

        /// <summary>
        /// Starts the service as the plug-in of the agent listening at the endpoint.
        /// </summary>
        public void StartInAgentMode(string endpoint)
        {
            StartProcess(" -agentMode -id=JobEngine -ep=" + endpoint);
        }

        private void StartProcess(string arguments)
        {
            process = TestHost.Start("mono", "\"" + Path.Combine(ServiceFolder, "SWJobEngineSvc2.exe") + "\"" + arguments, Environment);
        }

        public void Stop()
        {
            TestHost.Stop(process);
            process = null;
        }

        public IJobScheduler CreateClient()
        {
            return new ChannelFactory<IJobScheduler>(new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 67108864 },
                string.Format("net.tcp://127.0.0.1:{0}/valtemex/jobengine/router", port)).CreateChannel();
        }

        public virtual void Dispose()
        {
            Stop();
            Directory.Delete(Folder, true);
            engineLock.Dispose();
        }

        /// <summary>
        /// Copies the files of the build folder that <paramref name="take"/> takes into plugins\name of the service folder
        /// and names that folder in plugins\name.plugin, with the manifest's further elements; returns the folder.
        /// </summary>
        public static string InstallPlugin(string serviceFolder, string name, string assemblyName, string build, Func<string, bool> take, params XElement[] more)
        {
            string pluginFolder = Path.Combine(serviceFolder, "plugins", name);
            Directory.CreateDirectory(pluginFolder);
            TestHost.Copy(build, pluginFolder, take);
            new XElement("plugin",
                new XElement("assemblyName", assemblyName),
                new XElement("name", name),
                new XElement("rootPath", pluginFolder),
                more).Save(Path.Combine(serviceFolder, "plugins", name + ".plugin"));
            return pluginFolder;
        }

        /// <summary>
        /// Takes the machine-wide lock of the test engines, a socket listening on 127.0.0.1:17800 that one process at a
        /// time can hold, waiting up to 15 minutes for it; disposing the socket gives the lock back.
        /// </summary>
        public static Socket Lock()
        {
            DateTime deadline = DateTime.UtcNow.AddMinutes(15);
            while (true)
            {
                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    socket.Bind(new IPEndPoint(IPAddress.Loopback, LockPort));
                    socket.Listen(1);
                    return socket;
                }
                catch (SocketException)
                {
                    socket.Close();
                    if (DateTime.UtcNow > deadline)
                        throw new TimeoutException("Another test's job engine held the engine lock (127.0.0.1:17800) for 15 minutes.");
                    Thread.Sleep(500);
                }
            }
        }
    }
}
