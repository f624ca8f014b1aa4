/*
 * Windows service that, on start, fills the {0} placeholder in the ConnectionString and
 * MapfilesStorage app settings with the common application data folder, then starts a
 * JobSchedulingService engine and exposes it through two WCF hosts: one wrapping that engine
 * instance and one for SchedulerEventsListenerService. The engine and both hosts live in private
 * properties shared by OnStart and OnStop, and both tear them down in the same order: listener
 * host, engine, scheduler host. Start failures are logged, written to the event log and rethrown,
 * while stop failures are logged and swallowed.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.ServiceProcess;
using ValteMex.Logging;

namespace ValteMex.NTM.JobSchedulingWindowsService
{
    internal partial class ElroZa : ServiceBase
    {
        private static readonly Log Log = new Log();
        /// <summary>
        /// The closing/closed message pairs are used by both OnStart and OnStop, so the two
        /// teardown paths log identically.
        /// </summary>
        private const string EXCEPTIONONSTARTEVENT = "Exception on start event: ";
        private const string EXCEPTIONONSTOPEVENT = "Exception on stop event: ";
        private const string CLOSINGLISTENERSERVICEHOST = "Closing Listener Service Host.";
        private const string LISTENERSERVICEHOSTCLOSED = "Listener Service Host closed.";
        private const string CLOSINGSCHEDULINGSERVICE = "Closing Scheduling Service";
        private const string SCHEDULINGSERVICECLOSED = "Scheduling Service closed.";
        private const string CLOSINGSCHEDULERSERVICEHOST = "Closing Scheduler Service Host.";
        private const string SCHEDULERSERVICEHOSTCLOSED = "Scheduler Service Host closed.";

        public ElroZa()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These are null until OnStart runs and again after OnStop. OnStart checks them so that a
        /// second start first closes whatever an earlier start left open.
        /// </summary>
        private JobSchedulingService.JobSchedulingService SchedulingService { get; set; }
        private ServiceHost SchedulerServiceHost { get; set; }
        private ServiceHost ListenerServiceHost { get; set; }

        protected override void OnStart(string[] args)
        {
            try
            {
                Log.Info(ServiceName + " service starting.");

                // Windows services start with a system directory as their current directory, so
                // without this, relative paths would resolve there instead of next to the
                // executable.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                Log.InfoFormat("Current directory set to '{0}'", Directory.GetCurrentDirectory());

                var commonAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder
                    .CommonApplicationData);
                // string.Format puts the folder into {0}. For example, {0}\jobs.db becomes
                // C:\ProgramData\jobs.db on a typical machine. A value without {0} is unchanged,
                // and a stray brace makes Format throw, which fails the start.
                var jeDataStorageConnString =
                    string.Format(ConfigurationManager.AppSettings.Get("ConnectionString"), commonAppDataFolder);
                // Writing the value back under the same key means later reads of ConnectionString
                // in this process get the expanded path.
                ConfigurationManager.AppSettings.Set("ConnectionString", jeDataStorageConnString);
                ConfigurationManager.RefreshSection("AppSetings");
                Log.InfoFormat("JE data storage connection string set to '{0}'", jeDataStorageConnString);

                var mapfilesStorage = String.Format(ConfigurationManager.AppSettings.Get("MapfilesStorage"),
                    commonAppDataFolder);
                ConfigurationManager.AppSettings.Set("MapfilesStorage", mapfilesStorage);
                ConfigurationManager.RefreshSection("AppSetings");

                // The match is case-insensitive through ToUpper. Throwing here goes through the
                // catch below, so it exercises the full start-failure path.
                if (args != null)
                    foreach (var arg in args)
                        if (arg.ToUpper() == "SIMULATE_EXCEPTION_ONSTART")
                            throw new Exception(arg);

                // Leftovers from an earlier start are closed in the same order OnStop uses, before
                // new objects replace them.
                if (ListenerServiceHost != null)
                {
                    Log.Info(CLOSINGLISTENERSERVICEHOST);
                    ListenerServiceHost.Close();
                    Log.Info(LISTENERSERVICEHOSTCLOSED);
                }

                if (SchedulingService != null)
                {
                    Log.Info(CLOSINGSCHEDULINGSERVICE);
                    SchedulingService.ShutdownScheduler();
                    Log.InfoFormat(SCHEDULINGSERVICECLOSED);
                }

                if (SchedulerServiceHost != null)
                {
                    Log.Info(CLOSINGSCHEDULERSERVICEHOST);
                    SchedulerServiceHost.Close();
                    Log.Info(SCHEDULERSERVICEHOSTCLOSED);
                }

                Log.Info("Instantiating scheduling engine.");
                SchedulingService = new JobSchedulingService.JobSchedulingService();
                Log.Info("Scheduling engine instantiated.");

                Log.Info("Starting scheduling engine.");
                // The engine starts before either host exists, so a failure here leaves no host
                // open.
                SchedulingService.StartScheduler();

                Log.Info("Instantiating System.ServiceModel.ServiceHost for Scheduling Service.");
                // Passing the instance makes WCF send every call to this started engine. This
                // constructor requires the service type to use single-instance mode.
                SchedulerServiceHost = new ServiceHost(SchedulingService);
                Log.Info("System.ServiceModel.ServiceHost for Scheduling Service instantiated.");

                Log.Info("Instantiating System.ServiceModel.ServiceHost for Scheduler Events Listener Service.");
                // Given only a type, WCF creates listener instances itself according to that
                // type's instancing settings.
                ListenerServiceHost =
                    new ServiceHost(typeof(JobSchedulingService.SchedulerEventsListenerService));
                Log.Info("System.ServiceModel.ServiceHost for Scheduler Events Listener Service instantiated.");

                Log.Info("Opening Listener Service Host.");
                ListenerServiceHost.Open();
                Log.Info("Listener Service Host opened.");

                Log.Info("Opening Scheduler Service Host.");
                SchedulerServiceHost.Open();
                Log.Info("Scheduler Service Host opened.");

                Log.Info(ServiceName + " service started.");
            }
            catch (Exception ex)
            {
                Log.Error(EXCEPTIONONSTARTEVENT, ex);
                EventLog.WriteEntry(ServiceName, EXCEPTIONONSTARTEVENT + ex.Message);
                // Rethrowing makes the start fail instead of leaving a partly started service
                // reported as running.
                throw;
            }
        }

        protected override void OnStop()
        {
            try
            {
                Log.Info(ServiceName + " service stopping.");

                // Each reference is nulled after closing, so a later OnStart finds nothing left to
                // close.
                if (ListenerServiceHost != null)
                {
                    Log.Info(CLOSINGLISTENERSERVICEHOST);
                    ListenerServiceHost.Close();
                    ListenerServiceHost = null;
                    Log.Info(LISTENERSERVICEHOSTCLOSED);
                }

                if (SchedulingService != null)
                {
                    Log.Info(CLOSINGSCHEDULINGSERVICE);
                    SchedulingService.ShutdownScheduler();
                    SchedulingService = null;
                    Log.InfoFormat(SCHEDULINGSERVICECLOSED);
                }

                if (SchedulerServiceHost != null)
                {
                    Log.Info(CLOSINGSCHEDULERSERVICEHOST);
                    SchedulerServiceHost.Close();
                    SchedulerServiceHost = null;
                    Log.Info(SCHEDULERSERVICEHOSTCLOSED);
                }

                Log.Info(ServiceName + " service stopped.");
            }
            catch (Exception ex)
            {
                // There is no rethrow here. An exception thrown after the first close skips the
                // remaining teardown steps, and it is recorded only in the log and the event log.
                Log.Error(EXCEPTIONONSTOPEVENT, ex);
                EventLog.WriteEntry(ServiceName, EXCEPTIONONSTOPEVENT + ex.Message);
            }
        }
    }
}
