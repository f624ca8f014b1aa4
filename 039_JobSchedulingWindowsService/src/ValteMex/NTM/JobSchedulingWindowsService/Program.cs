/*
 * Service process entry point. It configures logging from ElroZa.exe.config, adds a last-chance
 * handler for unhandled exceptions, loads the ValteMex.NTM.Discovery assembly ahead of time, and
 * then hands ElroZa to the service control manager.
 */
using System;
using System.Reflection;
using System.ServiceProcess;
using ValteMex.Logging;

namespace ValteMex.NTM.JobSchedulingWindowsService
{
    internal static class Program
    {
        private static readonly Log Log = new Log();

        private static void Main()
        {
            Logging.Log.Configure("ElroZa.exe.config");
            //add exception handler
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

            var servicesToRun = new ServiceBase[]
            {
                new ElroZa()
            };

            //preload engine to avoid latency on jobs execution
            Assembly preloadAssembly = Assembly.Load("ValteMex.NTM.Discovery");

            Log.Info("Starting services.");
            // Blocks until the service stops.
            ServiceBase.Run(servicesToRun);
        }

        private static void CurrentDomainOnUnhandledException(object sender,
            UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // The type is matched by its simple name only, so any exception type named
            // JobEngineCryptographicException triggers removal of scheduled jobs through
            // ScheduledJobHelper before the fatal entry is logged.
            if (unhandledExceptionEventArgs.ExceptionObject.GetType().Name ==
                "JobEngineCryptographicException")
            {
                var helper = new JobSchedulingService.ScheduledJobHelper();
                helper.RemoveScheduledJobs();
                Log.Warn("The decryption of the credentials failed. Scheduled jobs were removed");
            }

            Log.Fatal(unhandledExceptionEventArgs.ExceptionObject.ToString());
        }
    }
}
