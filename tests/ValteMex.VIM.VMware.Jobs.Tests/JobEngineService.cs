using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Security;
using Xunit;

namespace ValteMex.VIM.VMware.Jobs.Tests
{
    /// <summary>
    /// A copy of the built job engine service, started with "mono SWJobEngineSvc2.exe", with the VIM jobs installed as
    /// its plug-in (plugins\VIM.plugin), the VMware stand-in's inventory and the Hyper-V host of the WMI stand-in in
    /// files of its own, and a moto_server of its own for the AWS jobs; everything on 127.0.0.1.
    /// </summary>
    public sealed class JobEngineService : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "VimJobsTest-" + Guid.NewGuid().ToString("N"));
        private readonly Process service;
        private readonly Process moto;
        private readonly int routerPort = JobEventsListener.FreePort();
        private readonly int motoPort = JobEventsListener.FreePort();
        private readonly JobEventsListener listener = new JobEventsListener();

        public JobEngineService()
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            string serviceFolder = Path.Combine(folder, "service");
            Copy(Path.Combine(build, "JobEngine"), serviceFolder, null);

            // The plug-in folder holds the jobs and what they use; the engine supplies its own assemblies.
            string pluginFolder = Path.Combine(serviceFolder, "plugins", "VIM");
            Copy(Path.Combine(build, "VIMJobs"), pluginFolder, serviceFolder);
            new XElement("plugin",
                new XElement("assemblyName", "ValteMex.VIM.VMware.Jobs"),
                new XElement("name", "VIM"),
                new XElement("rootPath", pluginFolder)).Save(Path.Combine(serviceFolder, "plugins", "VIM.plugin"));

            // The plug-in's worker sends every result back as named streams, which VIM results are read from by name.
            new XElement("configuration",
                new XElement("configSections", new XElement("section",
                    new XAttribute("name", "workerProcessSettings"),
                    new XAttribute("type", "ValteMex.JobEngine.Configuration.WorkerProcessSettings, ValteMex.JobEngine"))),
                new XElement("workerProcessSettings", new XAttribute("sendReponseAsStreamThreshold", 0))).Save(Path.Combine(pluginFolder, "ValteMex.VIM.VMware.Jobs.dll.config"));

            string config = Path.Combine(serviceFolder, "SWJobEngineSvc2.exe.config");
            XDocument document = XDocument.Load(config);
            document.Root.Element("appSettings").Add(
                new XElement("add", new XAttribute("key", "RootDataDirectory"), new XAttribute("value", Path.Combine(folder, "data"))),
                new XElement("add", new XAttribute("key", "DataDirectory"), new XAttribute("value", Path.Combine(folder, "data", "Data"))));
            XAttribute address = document.Descendants("endpoint").Single().Attribute("address");
            address.Value = address.Value.Replace(":17777/", ":" + routerPort + "/");
            document.Save(config);

            Inventory = Path.Combine(folder, "vmware-inventory.xml");
            File.Copy(Path.Combine(build, "vmware-inventory.xml"), Inventory);
            MotoUrl = "http://127.0.0.1:" + motoPort;

            moto = Start("moto_server", "-H 127.0.0.1 -p " + motoPort);
            service = Start("mono", "\"" + Path.Combine(serviceFolder, "SWJobEngineSvc2.exe") + "\"");
            try
            {
                WaitForListener(motoPort, moto);
                WaitForListener(routerPort, service);
            }
            catch
            {
                Stop(service);
                Stop(moto);
                throw;
            }
            Client = new ChannelFactory<IJobScheduler>(new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 67108864 }, address.Value).CreateChannel();
        }

        /// <summary>
        /// The VMware stand-in's inventory that the service's jobs read and change.
        /// </summary>
        public string Inventory { get; private set; }

        public string MotoUrl { get; private set; }

        public IJobScheduler Client { get; private set; }

        /// <summary>
        /// Encrypts a job credential with the engine's public key, as a client of the engine does.
        /// </summary>
        public Credential Protect(CredentialBase credential)
        {
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(Client.GetPublicKey());
            var data = new XmlDocument();
            data.LoadXml(credential.ToXmlString());
            return new Credential(data.DocumentElement, credential.CredentialType, rsa);
        }

        /// <summary>
        /// Schedules the job to run once and returns its "VIM.Job.resultInfo" result stream.
        /// </summary>
        public byte[] Run(JobDescription job)
        {
            Guid jobId = Client.AddJob(new ScheduledJob(job, TimeSpan.Zero, listener.Address.ToString(), null));

            FinishedJobInfo finished;
            do
            {
                Assert.True(listener.FinishedJobs.TryTake(out finished, TimeSpan.FromSeconds(120)), "The job did not finish.");
            }
            while (finished.ScheduledJobId != jobId);
            Assert.True(finished.Result.State == JobState.Complete, finished.Result.State + ": " + finished.Result.Error);
            Assert.True(finished.Result.IsResultStreamed);

            using (Stream stream = Client.GetJobResultStream(finished.Result.JobId, "VIM.Job.resultInfo"))
            using (var content = new MemoryStream())
            {
                stream.CopyTo(content);
                return content.ToArray();
            }
        }

        public void Dispose()
        {
            ((IDisposable)Client).Dispose();
            listener.Dispose();
            Stop(service);
            Stop(moto);
            Directory.Delete(folder, true);
        }

        private Process Start(string program, string arguments)
        {
            var startInfo = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            startInfo.EnvironmentVariables["VIM25API_INVENTORY"] = Inventory;
            startInfo.EnvironmentVariables["WMI_HOST_FILE"] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hyperv-host.xml");
            Process process = Process.Start(startInfo);
            process.OutputDataReceived += (sender, e) => { };
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        private static void Stop(Process process)
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        private static void WaitForListener(int port, Process process)
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    if (process.HasExited || DateTime.UtcNow > deadline)
                        throw new InvalidOperationException(process.StartInfo.FileName + " did not start.");
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// Copies a build folder, leaving out the files that the folder named by <paramref name="except"/> holds.
        /// </summary>
        private static void Copy(string source, string target, string except)
        {
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string relative = file.Substring(source.Length + 1);
                if (except != null && File.Exists(Path.Combine(except, relative)))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(target, relative)));
                File.Copy(file, Path.Combine(target, relative));
            }
        }
    }
}
