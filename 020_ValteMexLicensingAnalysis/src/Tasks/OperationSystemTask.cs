/*
 * Logs the host name, the runtime's OS version string, and the product name, version, service pack
 * and processor architecture read from the registry.
 */
using System;
using Microsoft.Win32;

namespace ValteMex.Licensing.Analysis.Tasks
{
    /// <summary>
    /// Contains version, license and service pack info about current OS.
    /// </summary>
    class OperationSystemTask : TaskBase
    {
        public override string TaskName
        {
            get { return "Operating System Task"; }
        }

        internal override void Run()
        {
            Print("Machine hostname", Environment.MachineName);
            Print("Operating System", Environment.OSVersion.ToString());
            // The registry details come from a separate method that catches its own errors, so a
            // registry failure still leaves the first two lines in the log.
            LogWindowsVersion();
        }

        /// <summary>
        /// Logs Windows Version to file, specifically useful for Windows 2008 checks
        /// </summary>
        public void LogWindowsVersion()
        {
            try
            {
                // Keys are opened read-only. A missing key leaves rk null, the next call throws
                // and the catch logs it; missing values come back null and print as empty text.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion", false);
                string ProductName = (string)rk.GetValue("ProductName");
                string Version = (string)rk.GetValue("CurrentVersion");
                string Csd = (string)rk.GetValue("CSDVersion");

                rk = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Session Manager\\Environment", false);
                string arch = (string)rk.GetValue("PROCESSOR_ARCHITECTURE");
                PrintFormat("Windows Version: {0} {1}({2}) Architecture = {3}", ProductName, Version, Csd, arch);

            }
            catch (Exception exc)
            {
                Log.ErrorFormat("Unable to log windows version. Exception: {0}", exc);
            }
        }
    }
}
