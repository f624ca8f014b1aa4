/*
 * Keeps an older static process-running API working. It copies its options into
 * ValteMex.Common.Utility.ProcessRunner, then copies the exit code, standard output and standard
 * error back into its own result type. The short overloads build an Options object and return only
 * the exit code.
 */
using System;
using System.Threading;
using ValteMex.Common.Utility;

namespace ValteMex.ConfigurationWizard.Common
{
    [Obsolete("Use ValteMex.Common.Utility.ProcessRunner instead.")]
    public static class ProcessRunner
    {
        /// <summary>
        /// Waits for the process to end, with no cancellation event. The kill flag and working
        /// directory take their defaults of true and null.
        /// </summary>
        public static int Run(string fileName, string arguments)
        {
            return Run(fileName, arguments, true);
        }

        /// <summary>
        /// No output filter can be passed here, so it stays null; the Options overload is the way
        /// to set one.
        /// </summary>
        public static int Run(string fileName, string arguments, bool waitForExit,
            ManualResetEvent runCancelled = null, bool killProcess = true, string workingDirectory = null)
        {
            return Run(new Options
                           {
                               FileName = fileName,
                               Arguments = arguments,
                               WaitForExit = waitForExit,
                               RunCancelled = runCancelled,
                               KillProcess = killProcess,
                               WorkingDirectory = workingDirectory
                           }).ExitCode;
        }

        /// <summary>
        /// Every option is copied across field by field, so a property added to Options takes
        /// effect only if it is also mapped here.
        /// </summary>
        public static Results Run(Options options)
        {
            var processRunResults = new ValteMex.Common.Utility.ProcessRunner().Run(
                new ValteMex.Common.Utility.ProcessRunner.Options
                    {
                        Arguments = options.Arguments,
                        FileName = options.FileName,
                        KillProcess = options.KillProcess,
                        OutputLogFilter = options.OutputLogFilter,
                        RunCancelled = options.RunCancelled,
                        WaitForExit = options.WaitForExit,
                        WorkingDirectory = options.WorkingDirectory
                    });
            // Only these three values are carried over from the utility's result.
            return new Results
                       {
                           ExitCode = processRunResults.ExitCode,
                           StandardOutput = processRunResults.StandardOutput,
                           StandardError = processRunResults.StandardError
                       };
        }

        public class Options
        {
            public string FileName { set; get; }
            public string Arguments { get; set; }
            public bool WaitForExit { get; set; }
            public ManualResetEvent RunCancelled { get; set; }
            public bool KillProcess { get; set; }
            public string WorkingDirectory { get; set; }
            public Func<string, string> OutputLogFilter { get; set; }
        }

        public class Results
        {
            public int ExitCode { get; set; }
            public string StandardOutput { get; set; }
            public string StandardError { get; set; }
        }
    }
}
