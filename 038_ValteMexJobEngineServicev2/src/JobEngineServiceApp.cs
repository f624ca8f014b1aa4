/*
 * Hosts the job engine as a service in one of two modes. Start and StartInAgentMode both go
 * through StartSafe, which sets up TLS, data locations and the scheduler database. It then either
 * runs the full engine behind a WCF host or hands the router service to an agent communication
 * handler. Only the mode that ran fills the service, host and handler fields. Stop releases
 * whichever of them exist, along with the injected plugin store and environment.
 */
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using Castle.Windsor;
using log4net;
using ValteMex.Cryptography.X509Certificates;
using ValteMex.JobEngine;
using ValteMex.JobEngine.AgentSupport;
using ValteMex.JobEngine.Data;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Scheduling;
using ValteMex.JobEngine.Security;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.Logging;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using ValteMex.JobEngine.IO;
using ValteMex.JobEngine.Versioning;
using System.Security;

namespace ValteMex.JobEngineService.v2
{
    internal class JobEngineServiceApp : ServiceAppBase
    {
        private IJobRouterService service;
        private ServiceHost serviceHost;
        private AgentCommunicationHandler agentCommunicationHandler;

        private static readonly Log log = new Log();
        private readonly IJobEngineEnvironment environment;
        private readonly IPluginStore extensionStore;
        private readonly IWindsorContainer container;

        public JobEngineServiceApp(IWindsorContainer container, IPluginStore extensionStore, IJobEngineEnvironment environment)
        {
            this.container = container ?? throw new ArgumentNullException(nameof(container));
            this.extensionStore = extensionStore ?? throw new ArgumentNullException(nameof(extensionStore));
            this.environment = environment ?? throw new ArgumentNullException(nameof(environment));
        }

        public override void Start()
        {
            StartSafe(ServiceOperationMode.Full);
        }

        public override void StartInAgentMode(CommunicationSettings settings)
        {
            StartSafe(ServiceOperationMode.AgentPlugin, settings);
        }

        /// <summary>
        /// Only certificate failures become an event log entry and a StartCanceledException. Any
        /// other exception passes through unchanged, including the StartCanceledException from
        /// VerifyDatabase.
        /// </summary>
        private void StartSafe(ServiceOperationMode operationMode, CommunicationSettings settings = null)
        {
            try
            {
                Start(operationMode, settings);
            }
            catch (CertificateException ex)
            {
                EventLog.WriteEntry(Properties.Resources.EventSource, Properties.Resources.CertificateProblem, EventLogEntryType.Error);
                throw new StartCanceledException("Start is canceled", ex);
            }
        }

        private void Start(ServiceOperationMode operationMode, CommunicationSettings settings = null)
        {
            // An absent or empty SecurityProtocols setting leaves the process-wide
            // ServicePointManager value as it is.
            var protocols = ConfigurationManager.AppSettings["SecurityProtocols"];
            if (!string.IsNullOrEmpty(protocols))
            {
                SetAppDomainSecurityProtocols(protocols);
            }

            if (operationMode == ServiceOperationMode.AgentPlugin)
            {
                // Agent mode moves the shadow-copy cache under the temp folder. Full mode keeps
                // whatever WellKnownLocations already holds.
                WellKnownLocations.ShadowCopyCacheRoot = Path.Combine(Path.GetTempPath(), @"ValteMex\JobEngine.v2.agent");
            }

            WellKnownLocations.RootDataDirectory = environment.RootDataDirectory;
            // ADO.NET connection strings resolve their |DataDirectory| placeholder against this
            // AppDomain value.
            AppDomain.CurrentDomain.SetData("DataDirectory", environment.DataDirectory);
            // The empty database file is copied into the data directory first. The live database
            // is restored from that copy only when no database file exists yet, and both steps run
            // before VerifyDatabase checks the file.
            CopyEmptyDatabaseFile("./Data", environment.DataDirectory);
            string pathToDbFile = SQLiteHelper.GetPathToDbFile();
            if (!File.Exists(pathToDbFile))
            {
                log.InfoFormat("Initializing job scheduler database from empty copy.");
                SQLiteHelper.RestoreEmptyDatabase();
            }
            VerifyDatabase();

            switch (operationMode)
            {
                case ServiceOperationMode.Full:
                    RunFullEngine();
                    break;
                case ServiceOperationMode.AgentPlugin:
                    RunAgentPlugin(settings);
                    break;
            }
        }

        private void SetAppDomainSecurityProtocols(string protocols)
        {
            // Starts from SystemDefault, which is zero, and ORs in each listed protocol. For
            // example, TLS10,TLS12 yields Tls | Tls12. Contains is case-sensitive, so tls12 adds
            // nothing.
            SecurityProtocolType protocol = SecurityProtocolType.SystemDefault;
            if (protocols.Contains("SSL3")) protocol |= SecurityProtocolType.Ssl3;
            if (protocols.Contains("TLS10")) protocol |= SecurityProtocolType.Tls;
            if (protocols.Contains("TLS11")) protocol |= SecurityProtocolType.Tls11;
            if (protocols.Contains("TLS12")) protocol |= SecurityProtocolType.Tls12;
            ServicePointManager.SecurityProtocol = protocol;
        }

        private void CopyEmptyDatabaseFile(string fromDirectory, string toDirectory)
        {
            SQLiteHelper.CopyEmptyDatabaseFile(fromDirectory, toDirectory);
        }

        /// <summary>
        /// A corrupted database, or one that cannot be brought to the expected version, is
        /// replaced by the empty copy once; failing again cancels the start.
        /// </summary>
        private static void VerifyDatabase()
        {
            bool databaseAlreadyRestored = false;
            // Trace: on the first pass a corrupt file is restored and the loop retries. If the
            // retry succeeds the method returns; if it fails, the helper throws instead of
            // restoring again.
            while (true)
            {
                try
                {
                    SqlCeHelper.Verify();
                    new DBVersion().UpgradeDatabase();
                    return;
                }
                catch (DatabaseCorruptedException ex)
                {
                    RestoreEmptyDatabaseOrCancelStart(Properties.Resources.DatabaseCorrupted, ex, ref databaseAlreadyRestored);
                }
                catch (DBVersionException ex)
                {
                    RestoreEmptyDatabaseOrCancelStart(Properties.Resources.DatabaseFileUpgradeFailed, ex, ref databaseAlreadyRestored);
                }
            }
        }

        /// <summary>
        /// Both catch clauses share this helper, so a corruption followed by a version failure, or
        /// the reverse, still uses up the single restore. The flag is passed by ref so the caller's
        /// loop sees it set.
        /// </summary>
        private static void RestoreEmptyDatabaseOrCancelStart<TException>(string errorMessage, TException exception, ref bool databaseAlreadyRestored) where TException : Exception
        {
            if (!databaseAlreadyRestored)
            {
                log.Error(errorMessage + " Database will be restored from empty copy.", exception);
                SQLiteHelper.RestoreEmptyDatabase();
                databaseAlreadyRestored = true;
                return;
            }

            log.Error("Database has already been restored from empty copy, canceling JobEngine service start");
            throw new StartCanceledException("Start is canceled", exception);
        }

        private void RunFullEngine()
        {
            // The certificate is created first so it can be assigned to the service credentials
            // before Open; WCF accepts no credential changes after that.
            X509Certificate2 cert = new CertificateFactory().CreateSelfSignedCertificate(JobEngineCertVerifier.AllowedMachineName, false);

            service = container.Resolve<IJobRouterService>();
            // The router starts with no credential handler before the host opens, so it is already
            // running when the first calls arrive.
            service.Start(null);

            // WCF only accepts a service instance here when InstanceContextMode is Single, which
            // JobRouterService declares. Every client call then shares this one object.
            serviceHost = new ServiceHost(service);
            serviceHost.Credentials.ServiceCertificate.Certificate = cert;
            serviceHost.Open();
        }

        private void RunAgentPlugin(CommunicationSettings settings)
        {
            // The anonymous object passes settings as a named argument, which Windsor uses to fill
            // a constructor parameter called settings on the handler.
            agentCommunicationHandler = container.Resolve<AgentCommunicationHandler>(Arguments.FromProperties(new {settings}));
            service = container.Resolve<IJobRouterService>();

            // Stop runs as soon as Run returns, so agent mode releases its resources without
            // waiting for an outside stop request.
            agentCommunicationHandler.Run(service);

            Stop();
        }

        public override void Stop()
        {
            // The null checks let Stop run after either mode, or after a start that failed before
            // the service, host or handler was created.
            extensionStore?.Dispose();
            environment?.Dispose();
            if (service != null) service.Shutdown();
            if (serviceHost != null) serviceHost.Close();
            if (agentCommunicationHandler != null) agentCommunicationHandler.Dispose();
        }
    }
}
