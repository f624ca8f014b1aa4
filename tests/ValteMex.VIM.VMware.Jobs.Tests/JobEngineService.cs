using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Linq;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Security;
using ValteMex.TestSupport;
using Xunit;

namespace ValteMex.VIM.VMware.Jobs.Tests
{
    /// <summary>
    /// A copy of the built job engine service with the VIM jobs installed as its plug-in (plugins\VIM.plugin), the VMware
    /// stand-in's inventory and the Hyper-V host of the WMI stand-in in files of its own, and a moto_server of its own for
    /// the AWS jobs; everything on 127.0.0.1.
    /// </summary>
    public sealed class JobEngineService : TestSupport.JobEngineService
    {
        private readonly MotoServer moto;
        private readonly JobEventsListener listener = new JobEventsListener();

        public JobEngineService()
            : base(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JobEngine"), TestHost.FreePort())
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            // The plug-in folder holds the jobs and what they use; the engine supplies its own assemblies.
            string pluginFolder = InstallPlugin(ServiceFolder, "VIM", "ValteMex.VIM.VMware.Jobs", Path.Combine(build, "VIMJobs"),
                file => !File.Exists(Path.Combine(ServiceFolder, file)));

            // The plug-in's worker sends every result back as named streams, which VIM results are read from by name.
            new XElement("configuration",
                new XElement("configSections", new XElement("section",
                    new XAttribute("name", "workerProcessSettings"),
                    new XAttribute("type", "ValteMex.JobEngine.Configuration.WorkerProcessSettings, ValteMex.JobEngine"))),
                new XElement("workerProcessSettings", new XAttribute("sendReponseAsStreamThreshold", 0))).Save(Path.Combine(pluginFolder, "ValteMex.VIM.VMware.Jobs.dll.config"));

            Inventory = Path.Combine(Folder, "vmware-inventory.xml");
            File.Copy(Path.Combine(build, "vmware-inventory.xml"), Inventory);
            Environment["VIM25API_INVENTORY"] = Inventory;
            HyperVHost = Path.Combine(Folder, "hyperv-host.xml");
            File.Copy(Path.Combine(build, "hyperv-host.xml"), HyperVHost);
            Environment["WMI_HOST_FILE"] = HyperVHost;

            moto = new MotoServer(TestHost.FreePort());
            try
            {
                Start();
            }
            catch
            {
                moto.Dispose();
                throw;
            }
            Client = CreateClient();
        }

        /// <summary>
        /// The VMware stand-in's inventory that the service's jobs read and change.
        /// </summary>
        public string Inventory { get; private set; }

        /// <summary>
        /// The WMI stand-in's Hyper-V host that the service's jobs read and change.
        /// </summary>
        public string HyperVHost { get; private set; }

        public string MotoUrl
        {
            get { return moto.Url; }
        }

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

        public override void Dispose()
        {
            ((IDisposable)Client).Dispose();
            listener.Dispose();
            base.Dispose();
            moto.Dispose();
        }
    }
}
