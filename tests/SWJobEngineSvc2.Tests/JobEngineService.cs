using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using ValteMex.JobEngine;

namespace ValteMex.JobEngineService.v2.Tests
{
    /// <summary>
    /// Runs a copy of the built service with "mono SWJobEngineSvc2.exe", its data in a folder of
    /// its own and this test assembly installed as a job plug-in.
    /// </summary>
    public sealed class JobEngineService : IDisposable
    {
        private const string RouterAddress = "net.tcp://127.0.0.1:17777/valtemex/jobengine/router";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "JobEngineServiceTest-" + Guid.NewGuid().ToString("N"));
        private Process process;

        public JobEngineService()
        {
            string serviceFolder = Path.Combine(folder, "service");
            string serviceBuild = Path.GetDirectoryName(typeof(JobEngineInstaller).Assembly.Location);
            foreach (string file in Directory.GetFiles(serviceBuild, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(serviceFolder, file.Substring(serviceBuild.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            // The plug-in folder holds only the job assembly; the engine supplies its own
            // assemblies to it.
            string pluginFolder = Path.Combine(serviceFolder, "plugins", "TestPlugin");
            Directory.CreateDirectory(pluginFolder);
            string assembly = typeof(TestJob).Assembly.Location;
            File.Copy(assembly, Path.Combine(pluginFolder, Path.GetFileName(assembly)));
            new XElement("plugin",
                new XElement("assemblyName", Path.GetFileNameWithoutExtension(assembly)),
                new XElement("name", "TestPlugin"),
                new XElement("rootPath", pluginFolder)).Save(Path.Combine(serviceFolder, "plugins", "TestPlugin.plugin"));

            string config = Path.Combine(serviceFolder, "SWJobEngineSvc2.exe.config");
            XDocument document = XDocument.Load(config);
            document.Root.Element("appSettings").Add(
                new XElement("add", new XAttribute("key", "RootDataDirectory"), new XAttribute("value", Path.Combine(folder, "data"))),
                new XElement("add", new XAttribute("key", "DataDirectory"), new XAttribute("value", Path.Combine(folder, "data", "Data"))));
            document.Save(config);
        }

        public void Start()
        {
            StartProcess(string.Empty);

            DateTime deadline = DateTime.UtcNow.AddSeconds(60);
            while (!IsListening())
            {
                if (process.HasExited || DateTime.UtcNow > deadline)
                    throw new InvalidOperationException("The job engine service did not start.");
                Thread.Sleep(200);
            }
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
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "service", "SWJobEngineSvc2.exe") + "\"" + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            process = Process.Start(startInfo);
            process.OutputDataReceived += (sender, e) => { };
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public void Stop()
        {
            if (process != null && !process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
            process = null;
        }

        public IJobScheduler CreateClient()
        {
            return new ChannelFactory<IJobScheduler>(new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 67108864 }, RouterAddress).CreateChannel();
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(folder, true);
        }

        private static bool IsListening()
        {
            try
            {
                using (new TcpClient("127.0.0.1", 17777))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
