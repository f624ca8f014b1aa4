/*
 * Installs, stops, kills and reconfigures Windows services, restarts a SQL Server instance, and
 * runs SQL script files batch by batch. ServiceProcessor combines Win32 service-control calls made
 * through P/Invoke with ServiceController, WMI queries on Win32_Service and registry access.
 * StopServices reads a service's PID first, then stops the service, and falls back to KillService
 * and TryToKillProcess when it will not stop. Installed service names are recorded in one HKLM key
 * that SetServiceName, DeleteServiceName and the name getters share. RestartSQLService stops and
 * then starts the SQL Server service found through SMO WMI, then retries a test connection.
 * DBConfigProcessor reads a script, drops block comments and sends each go-delimited batch over a
 * connection the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Management;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;

using Microsoft.SqlServer.Management.Smo.Wmi;
using System.Linq;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.Orion.Core.Strings;
using ServiceStartMode = System.ServiceProcess.ServiceStartMode;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    /// <summary>
    /// Static helpers that share the single log field at the bottom of the class. Failures are
    /// reported in three ways: a bool with an out message, a thrown ConfigurationException, or a
    /// rethrown exception, depending on the method.
    /// </summary>
    public static class ServiceProcessor
    {
        /// <summary>
        /// Registry key under HKEY_LOCAL_MACHINE where each installed service is one value. The
        /// value name is the service name and the data is its executable file name, as written by
        /// SetServiceName.
        /// </summary>
        private const string ServicePath = "Software\\ValteMex.Net\\ConfigurationWizard\\ServicesName";

        // This returns the handle to the database.
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr OpenSCManager(string machineName, string databaseName, int access);

        /// <summary>
        /// The CreateServiceSafe method is used to create the service in SCM. 
        /// </summary>
        /// <param name="databaseHandle">
        /// The database handle returned by OpenScManager
        /// </param>
        /// <param name="serviceName">
        /// The name of the service that will be created
        /// </param>
        /// <param name="displayName">
        /// The display name for the service
        /// </param>
        /// <param name="access">
        /// The desired access to the service
        /// </param>
        /// <param name="serviceType">
        /// The type of service to be created
        /// </param>
        /// <param name="startType">
        /// The service start type
        /// </param>
        /// <param name="errorControl">
        /// If the service can't be started whether to ignore this error
        /// </param>
        /// <param name="binaryPath">
        /// The path where the service binary resides
        /// </param>
        /// <param name="dependencies">
        /// Make one service dependent on other.  Note that any sub services must be removed first
        /// </param>
        /// <param name="servicesStartName">
        /// The security context (username) under which the service will be started
        /// </param>
        /// <param name="password">
        /// The password for the servicesStartName (username) specified above
        /// </param>
        /// <returns>
        /// The service handle if service creation is successful. If there is an
        /// error while creating the service then this will return a zero.
        /// </returns>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr CreateService(IntPtr databaseHandle, string serviceName, string displayName, int access, int serviceType, int startType, int errorControl, string binaryPath, string loadOrderGroup, IntPtr pTagId, string dependencies, string servicesStartName, string password);

        /// <summary>
        /// Returns nonzero on success and zero on failure; because SetLastError is on, the error
        /// code is available through Marshal.GetLastWin32Error. Passing SERVICE_NO_CHANGE for a
        /// numeric argument or null for a string leaves that setting as it is, which is how
        /// ReconfigureService changes only the dependency list.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int ChangeServiceConfig(
            IntPtr service,
            int serviceType,
            int startType,
            int errorControl,
            [MarshalAs(UnmanagedType.LPTStr)] string binaryPathName,
            [MarshalAs(UnmanagedType.LPTStr)] string loadOrderGroup,
            IntPtr tagID,
            [MarshalAs(UnmanagedType.LPTStr)] string dependencies,
            [MarshalAs(UnmanagedType.LPTStr)] string startName,
            [MarshalAs(UnmanagedType.LPTStr)] string password,
            [MarshalAs(UnmanagedType.LPTStr)] string displayName);

        /// <summary>
        /// Returns IntPtr.Zero if the service does not exist or the requested access is denied. A
        /// nonzero handle must be released with CloseServiceHandle.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr OpenService(
            IntPtr scManager,
            [MarshalAs(UnmanagedType.LPTStr)] string serviceName,
            int desiredAccess);

        /// <summary>
        /// Follows the usual Win32 two-call pattern: the caller supplies a buffer and its size, and
        /// when the buffer is too small the call fails and bytesNeeded receives the size required.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int QueryServiceConfig(
            IntPtr service,
            IntPtr queryServiceConfig,
            int bufferSize,
            ref int bytesNeeded);

        // This closes any handle which has been opened via requests 
        // through Win32 API calls.
        [DllImport("advapi32.dll")]
        public static extern void CloseServiceHandle(IntPtr SCHANDLE);

        /// <summary>
        /// Starts an executable with a hidden window and waits up to 60 seconds for it. The result
        /// only says whether starting threw: neither the wait result nor the exit code is checked,
        /// so true does not mean the process finished or succeeded. On failure, errorMessage is
        /// name followed directly by the exception text, so callers pass the name as a prefix.
        /// </summary>
        public static bool RunPgm(string processName, string commandLine, string name, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                var InstallProcess = new Process();
                InstallProcess.StartInfo.FileName = processName;
                InstallProcess.EnableRaisingEvents = false;
                InstallProcess.StartInfo.Arguments = commandLine;
                InstallProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                InstallProcess.Start();
                // Wait no more than 60 seconds for process to complete
                InstallProcess.WaitForExit(60000);
            }
            catch (Exception ex)
            {
                errorMessage = name + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks ServiceControlManager to set restart on failure for the service. Exceptions are
        /// rethrown for every service except the two job-service names tested below, whose failures
        /// are ignored. The method returns true whenever it does not throw.
        /// </summary>
        public static bool SetReStartServices(string serviceName)
        {
            using (ServiceControlManager manager = new ServiceControlManager())
            {
                try
                {
                    manager.SetRestartOnFailure(serviceName);
                }
                catch (Exception)
                {
                    // The names are compared case-insensitively, and only these two have their
                    // failure swallowed.
                    if (!serviceName.Equals("ValtemexJobEngine", StringComparison.InvariantCultureIgnoreCase) &&
                        !serviceName.Equals("ValtemexJobScheduler", StringComparison.InvariantCultureIgnoreCase))
                        throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Both overloads forward to ServiceHelper; the second one passes a start timeout chosen by
        /// the caller.
        /// </summary>
        public static bool StartServices(string serviceName, out string errorMessage)
        {
            return ServiceHelper.StartService(serviceName, out errorMessage);
        }

        public static bool StartServices(string serviceName, TimeSpan startTimeout, out string errorMessage)
        {
            return ServiceHelper.StartService(serviceName, startTimeout, out errorMessage);
        }

        public static bool StopServices(string serviceName, out string errorMessage)
        {
            return StopServices(serviceName, false, out errorMessage);
        }

        /// <summary>
        /// Stops a service and then makes sure its host process is gone. Returns true when the
        /// service is missing or has stopped, even if the host process could not be killed, which
        /// is only logged. Returns false with a localized message when stopping or disabling
        /// throws. When disable is set, the start mode is switched to Disabled after the stop, so
        /// the service cannot be started again until it is re-enabled.
        /// </summary>
        public static bool StopServices(string serviceName, bool disable, out string errorMessage)
        {
            errorMessage = String.Empty;
            try
            {
                // get running service process
                Process servicePreess = null;
                try
                {
                    // The PID is read before stopping, while WMI still reports the running
                    // process. A zero PID means no running process, so there is nothing to kill
                    // later. Lookup failures are only logged, and the stop still goes ahead
                    // without a process to fall back on.
                    int pid = GetServiceProcessID(serviceName);
                    servicePreess = pid == 0 ? null : Process.GetProcessById(pid);
                }
                catch (ManagementException ex)
                {
                    // NotFound means WMI has no such service and is logged as a warning; any other
                    // WMI error is logged as an error.
                    if (ex.ErrorCode == ManagementStatus.NotFound)
                    {
                        log.Warn("Cannot find service " + serviceName, ex);
                    }
                    else
                    {
                        log.Error("An error while getting PID for service " + serviceName, ex);
                    }
                }
                catch (Exception ex)
                {
                    log.Error("An error while getting PID for service " + serviceName, ex);
                }

                using (ServiceController controller = new ServiceController(serviceName))
                {
                    ServiceControllerStatus currentStatus;

                    // service may not be installed => ServiceController.Status throws an InvalidOperationException
                    try
                    {
                        // Reading Status serves as the existence test. A missing service is
                        // treated as already stopped, and the method returns true.
                        currentStatus = controller.Status;
                    }
                    catch (InvalidOperationException ex)
                    {
                        log.InfoFormat("Service {0} probably doesn't exist on this machine: {1}", serviceName, ex.Message);
                        return true;
                    }

                    // Stop is requested only when the service is Running; for StopPending or any
                    // other state the wait below still applies.
                    if (currentStatus == ServiceControllerStatus.Running)
                    {
                        controller.Stop();
                    }

                    try
                    {
                        // If the service does not reach Stopped within the configured timeout,
                        // KillService ends its process and disables restart on failure. An
                        // exception thrown by KillService is caught by the outer handlers, and the
                        // method returns false.
                        controller.WaitForStatus(ServiceControllerStatus.Stopped, Settings.ServiceStateChangeTimeout);
                    }
                    catch (System.ServiceProcess.TimeoutException)
                    {
                        // service did not stop in configured timeout, terminate it
                        KillService(serviceName);
                    }

                    // The process captured before the stop may still be alive after the service
                    // reports Stopped. TryToKillProcess waits for it and kills it if needed;
                    // failing to end it only produces a warning.
                    if (servicePreess != null && !TryToKillProcess(servicePreess, serviceName))
                    {
                        log.WarnFormat("It was impossible kill process for service {0} by any means.", serviceName);
                    }

                    if (disable)
                    {
                        ServiceHelper.SetServiceStartMode(serviceName, ServiceStartMode.Disabled);
                    }
                }
                return true;
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                log.ErrorFormat(
                    "Error stopping service {0}.  Service did not stop in a timely manner.",
                    serviceName);
                errorMessage = string.Format(Resources.CWLIBCODE_TM0_168, serviceName);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error stopping service {0}. {1}", serviceName, ex);
                errorMessage = string.Format(Resources.CWLIBCODE_TM0_169, serviceName, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Escalates in three steps, each waiting up to the full configured state-change timeout:
        /// first let the process exit on its own, then call Kill and wait, then enable
        /// SeDebugPrivilege, call Kill and wait again. With a 30-second setting, the worst case
        /// spends about 90 seconds waiting. Returns true only when one of the waits sees the
        /// process exit.
        /// </summary>
        private static bool TryToKillProcess(Process process, string serviceName)
        {
            int timeout = (int)Settings.ServiceStateChangeTimeout.TotalMilliseconds;
            try
            {
                // get host process and kill it if it still running
                if (process.WaitForExit(timeout))
                    return true;
                
                process.Kill();
                if (process.WaitForExit(timeout))
                    return true;


                log.Info("Setting debug privilege to kill service process");

                PrivilegeClass.Privilege debugPriv;
                try
                {
                    // SeDebugPrivilege lets the caller open processes owned by other accounts. It
                    // is reverted in the finally block so the privilege is held only around this
                    // Kill.
                    debugPriv = new PrivilegeClass.Privilege("SeDebugPrivilege");
                    debugPriv.Enable();
                    try
                    {
                        process.Kill();
                        return process.WaitForExit(timeout);
                    }
                    catch (Exception ex)
                    {
                        // A failed privileged Kill falls through to the final return false.
                        log.Warn("Unable to kill service process with debug privilege", ex);
                    }
                    finally
                    {
                        debugPriv.Revert();
                    }
                }
                catch (Exception)
                {
                    // If the privilege cannot be created or enabled, the attempt ends with false.
                    log.Warn("Error while setting debug privilige to process.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Kill throws if the process exits between the wait and the call, so a warning is
                // logged only while the process is still running.
                if (!process.HasExited)
                    log.Warn("An error while trying to stop host process for service " + serviceName, ex);
            }
            
            return false;
        }

        /// <summary>
        /// Any exception from reading Status counts as not installed, and its text goes into
        /// errorMessage. The controller is closed in finally whether or not the read succeeded.
        /// </summary>
        public static bool IsServiceInstalled(string serviceName, out string errorMessage)
        {
            var bools = false;
            var serviceController = new ServiceController(serviceName);
            errorMessage = string.Empty;
            try
            {
                var checkStatus = serviceController.Status;//if the status is accessable then its installed
                bools = true;
            }
            catch (Exception ex)
            {
                errorMessage = "Service " + serviceName + " not found! " + ex.Message;
            }
            finally
            {
                serviceController.Close();
                serviceController.Dispose();
            }
            return bools;

        }

        /// <summary>
        /// Reads the AppID value from HKEY_CLASSES_ROOT\AppID\&lt;appname&gt;. Returns an empty
        /// string if either the key or the value is missing.
        /// </summary>
        public static string SWGetCLIDFromAppName(string appname)
        {
            string CLID = string.Empty;
            RegistryKey rkApp = Registry.ClassesRoot.OpenSubKey("AppID\\" + appname);
            try
            {
                if (rkApp != null)
                {
                    CLID = (string)rkApp.GetValue("AppID", string.Empty);
                }
            }
            finally
            {
                if (rkApp != null)
                    rkApp.Close();
            }

            return CLID;
        }

        /// <summary>
        /// Creates subKey under HKEY_CLASSES_ROOT if it does not exist and writes data under the
        /// given value name. The key is closed even if SetValue throws.
        /// </summary>
        public static void SWWriteRegistrySetting(string rootKey, string subKey, string value, object data)
        {
            RegistryKey rkComp = Registry.ClassesRoot.CreateSubKey(subKey);
            try
            {
                rkComp.SetValue(value, data);
            }
            finally
            {
                rkComp.Close();
            }
        }

        /// <summary>
        /// Keeps the first three characters of the OS version string, so "6.1.7601.0" becomes
        /// "6.1". Strings shorter than three characters are returned whole.
        /// </summary>
        public static string WindowsVersionNumber()
        {
            string OSString = Environment.OSVersion.Version.ToString();
            if (OSString.Length >= 3)
                OSString = OSString.Substring(0, 3);
            return OSString;
        }

        public static string GetServiceFilePath(string serviceName)
        {
            string result;
            // The name is placed inside a single-quoted WMI object path, so backslashes are
            // doubled and single quotes are escaped first; a'b becomes a\'b. Get throws a
            // ManagementException when no service matches, and StopServices checks that exception
            // for NotFound.
            using (ManagementObject wmiService = new ManagementObject(string.Format("Win32_Service.Name='{0}'", serviceName.Replace("\\", "\\\\").Replace("'", "\\'"))))
            {
                wmiService.Get();
                result = (string)wmiService.Properties["PathName"].Value;
            }
            return result;
        }

        /// <summary>
        /// Uses the same escaped WMI path as GetServiceFilePath. WMI reports 0 for a service that
        /// is not running, and Convert.ToInt32 turns the boxed value into an int.
        /// </summary>
        public static int GetServiceProcessID(string serviceName)
        {
            int result;
            using (ManagementObject wmiService = new ManagementObject(string.Format("Win32_Service.Name='{0}'", serviceName.Replace("\\", "\\\\").Replace("'", "\\'"))))
            {
                wmiService.Get();
                result = Convert.ToInt32(wmiService.Properties["ProcessId"].Value);
            }
            return result;
        }

        /// <summary>
        /// Adds dependencies to a service without dropping the ones it already has. dependencies is
        /// a '\0'-separated list, and each entry not already in ServicesDependedOn is appended. For
        /// example, with current dependency A and the argument "A\0B", only B is new, and the
        /// service is set to depend on "A\0B\0\0". Returns true without touching the SCM when
        /// nothing is new, and false with a localized or exception message on failure.
        /// </summary>
        public static bool ReconfigureService(string svcName, string dependencies, out string error)
        {
            IntPtr openScm = IntPtr.Zero;
            IntPtr service = IntPtr.Zero;
            // -1 is passed as the 0xFFFFFFFF value that ChangeServiceConfig reads as leaving a
            // numeric setting unchanged.
            const int SERVICE_NO_CHANGE = -1;
            const int GENERIC_ALL = 0x10000000;
            const int SERVICE_CHANGE_CONFIG = 0x2;

            // Null or empty input is a successful no-op.
            if (string.IsNullOrEmpty(dependencies))
            {
                log.DebugFormat("No need to reconfigure service dependencies for '{0}', no new dependencies to configure.", svcName);
                error = String.Empty;
                return true;
            }

            var confDependenceies = new List<string>();

            // Get currently configured dependencies for service exept to already added
            using (System.ServiceProcess.ServiceController scWeb = new ServiceController(svcName))
            {
                // ServiceController throws here if the service is not installed, and that
                // exception reaches the caller instead of becoming a false return.
                if (scWeb.ServicesDependedOn.Length > 0)
                {
                    foreach (var depService in scWeb.ServicesDependedOn)
                    {
                        confDependenceies.Add(depService.ServiceName);
                    }
                }
            }

            // insert the dependencies in to the buffer
            bool needReconfigure = false;
            foreach (var depService in dependencies.Split('\0'))
            {
                if (!confDependenceies.Contains(depService))
                {
                    needReconfigure = true;
                    confDependenceies.Add(depService);
                    log.DebugFormat("Adding missing dependency '{0}' for '{1}'.", depService, svcName);
                }
            }

            if (!needReconfigure)
            {
                log.DebugFormat("No need to reconfigure service dependencies for '{0}', because all required dependencies are configured already.", svcName);
                error = String.Empty;
                return true;
            }

            // ChangeServiceConfig expects a double-null-terminated list: each name ends in '\0',
            // and one more '\0' closes the list.
            StringBuilder buf = new StringBuilder("");
            if (confDependenceies.Count > 0)
            {
                foreach (string dependent in confDependenceies)
                {
                    buf.Append(dependent);
                    buf.Append('\0');
                }
                buf.Append('\0');
            }

            try
            {
                // Get a handle to the SCM database.
                openScm = OpenSCManager(".", null, GENERIC_ALL);
                // OpenSCManager received "." for the local machine. The service handle is opened
                // with SERVICE_CHANGE_CONFIG only, which is all that ChangeServiceConfig needs.
                if (openScm != IntPtr.Zero)
                {
                    // Get a handle to the service.
                    service = OpenService(openScm, svcName, SERVICE_CHANGE_CONFIG);
                    if (service == IntPtr.Zero)
                    {
                        CloseServiceHandle(openScm);
                        error = String.Format(Resources.CWLIBCODE_TM0_178, svcName);
                        return false;
                    }

                    // Change the service dependencies.

                    if (ChangeServiceConfig(
                        service,
                        SERVICE_NO_CHANGE,
                        SERVICE_NO_CHANGE,
                        SERVICE_NO_CHANGE,
                        null,
                        null,
                        IntPtr.Zero,
                        buf.ToString(),
                        null,
                        null, null) == 0)
                    {
                        error = String.Format(Resources.CWLIBCODE_TM0_178, svcName);
                        return false;
                    }
                }
                else
                {
                    error = String.Format(Resources.CWLIBCODE_TM0_178, svcName);
                    return false;

                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
            finally
            {
                // Both handles are released on every exit path, including the early returns inside
                // the try.
                if (openScm != IntPtr.Zero)
                {
                    CloseServiceHandle(openScm);
                    openScm = IntPtr.Zero;
                }
                if (service != IntPtr.Zero)
                {
                    CloseServiceHandle(service);
                    service = IntPtr.Zero;
                }

            }
            error = String.Empty;
            return true;
        }

        /// <summary>
        /// Overload that installs the service and leaves it enabled.
        /// </summary>
        public static bool InstallDotNetService(ConfigurationLogDelegate logger, string path, string displayName, string serviceName, string serviceExecutable)
        {
            return InstallDotNetService(logger, path, displayName, serviceName, serviceExecutable, false);
        }


        /// <summary>
        /// Reinstalls a .NET service with installutil.exe from the running runtime's directory: an
        /// uninstall pass first, then an install pass, both logging to
        /// &lt;serviceName&gt;.InstallLog in path. Failures of either pass are only logged, and the
        /// method still returns true. path and serviceExecutable are joined by plain concatenation,
        /// so path needs its trailing separator. Returns false only when that joined path has no
        /// directory part.
        /// </summary>
        public static bool InstallDotNetService(ConfigurationLogDelegate logger, string path, string displayName, string serviceName, string serviceExecutable, bool disable)
        {
            string error = string.Empty;
            string logFilePath = System.IO.Path.Combine(path, string.Format("{0}.InstallLog", serviceName));

            if (System.IO.Path.GetDirectoryName(path + serviceExecutable).Length > 0)
            {
                string strInstallUtil = RuntimeEnvironment.GetRuntimeDirectory() + "installutil.exe";

                log.InfoFormat("Uninstalling {0} ...", displayName);
                logger(string.Format(Resources.CWLIBCODE_TM0_256, displayName), LogType.Message);
                if (!RunPgm(strInstallUtil, string.Format("/U /LogFile=\"{0}\" \"{1}{2}\"", logFilePath, path, serviceExecutable), serviceName + "Uninstall", out error))
                    log.Error(error);

                log.InfoFormat("Installing {0} ...", displayName);
                logger(string.Format(Resources.CWLIBCODE_TM0_107, displayName), LogType.Message);
                if (!RunPgm(strInstallUtil, string.Format("/LogFile=\"{0}\" \"{1}{2}\"", logFilePath, path, serviceExecutable), serviceName + "Install", out error))
                    log.Error(error);
                // With disable set, the service is installed but set to Disabled and no restart on
                // failure is configured. Otherwise restart on failure is set, and any failure
                // there is only logged.
                if (disable)
                {
                    ServiceHelper.SetServiceStartMode(serviceName, ServiceStartMode.Disabled);
                }
                else
                {
                    log.InfoFormat("Starting {0} ...", displayName);
                    logger(string.Format(Resources.CWLIBCODE_TM0_108, displayName), LogType.Message);
                    try
                    {
                        SetReStartServices(serviceName);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Error Setting Service restart parameters on {0}: {1}", serviceName, ex);
                    }
                }

                log.InfoFormat("{0} Installed ", displayName);
                logger(string.Format(Resources.CWLIBCODE_TM0_106, displayName), LogType.Message);

                // Records the service in the shared registry list so that GetServicesName and
                // GetAllServicesName return it.
                SetServiceName(serviceName, serviceExecutable);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes def under the value name key.ToString() in the ServicePath key, creating the key
        /// if needed. Returns quietly if CreateSubKey yields null.
        /// </summary>
        public static void SetServiceName(object key, object def)
        {
            RegistryKey rkComp = Registry.LocalMachine.CreateSubKey(ServicePath);
            if (rkComp == null)
                return;
            rkComp.SetValue(key.ToString(), def);
            rkComp.Close();
        }

        /// <summary>
        /// The false argument makes a missing value a no-op instead of an exception.
        /// </summary>
        public static void DeleteServiceName(string serviceName)
        {
            using (RegistryKey rkComp = Registry.LocalMachine.CreateSubKey(ServicePath))
            {
                if (rkComp != null)
                    rkComp.DeleteValue(serviceName, false);
            }
        }

        /// <summary>
        /// Returns the recorded services other than the two agent names, sorted in descending
        /// order. Except also drops any duplicate names.
        /// </summary>
        public static List<string> GetServicesName()
        {
            return GetAllServicesName().Except(new[] { "ValteMexAgent", "ValteMexAgent64" }) // remove Agent
                .OrderByDescending(s => s).ToList();
        }

        /// <summary>
        /// Value names of the ServicePath key; the list is empty if the key does not exist.
        /// </summary>
        public static List<string> GetAllServicesName()
        {
            List<string> value = new List<string>();
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(ServicePath);
            try
            {
                if (rk != null)
                {
                    foreach (string name in rk.GetValueNames())
                    {
                        value.Add(name);
                    }
                }
            }
            finally
            {
                if (rk != null)
                    rk.Close();
            }
            return value;
        }

        /// <summary>
        /// Names of the immediate subkeys of an HKLM path, or an empty list if the path is missing.
        /// The product checks below use it to look for one subkey under a shared parent.
        /// </summary>
        private static List<string> GetSubKeys(string path)
        {
            List<string> value = new List<string>();
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
            try
            {
                if (rk != null)
                {
                    foreach (string name in rk.GetSubKeyNames())
                    {
                        value.Add(name);
                    }
                }
            }
            finally
            {
                if (rk != null)
                    rk.Close();
            }
            return value;
        }

        /// <summary>
        /// Value names of an HKLM path; the list is empty when the key is missing.
        /// </summary>
        private static List<string> GetValues(string path)
        {
            List<string> value = new List<string>();
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
            try
            {
                if (rk != null)
                {
                    foreach (string name in rk.GetValueNames())
                    {
                        value.Add(name);
                    }
                }
            }
            finally
            {
                if (rk != null)
                    rk.Close();
            }
            return value;
        }

        /// <summary>
        /// Each of the four product checks is true when a subkey with the given name exists
        /// directly under the same parent key. The contents of that subkey are not read.
        /// </summary>
        public static bool IsAMInstalled()
        {
            List<string> subKeys = GetSubKeys(@"Software\ValteMex\Orion");
            const string applicationMonitorKey = "Application Monitor";
            return subKeys.Contains(applicationMonitorKey);

        }

        public static bool IsVoIPMonInstalled()
        {
            List<string> subKeys = GetSubKeys(@"Software\ValteMex\Orion");
            const string voipMonitorKey = "VoIP Monitor";
            return subKeys.Contains(voipMonitorKey);

        }

        public static bool IsWirelessInstalled()
        {
            List<string> subKeys = GetSubKeys(@"Software\ValteMex\Orion");
            const string wirelessMonitorKey = "Wireless Monitor";
            return subKeys.Contains(wirelessMonitorKey);

        }

        public static bool IsNetFlowInstalled()
        {
            List<string> subKeys = GetSubKeys(@"Software\ValteMex\Orion");
            const string NFAKey = "NetFlow Traffic Analyzer";
            return subKeys.Contains(NFAKey);

        }

        /// <summary>
        /// True when the NetFlow subkey exists but has no value named Version.
        /// </summary>
        public static bool IsNetFlowAndSPUninstalled()
        {
            // NetFlow Is Installed and SP is Uninstalled

            return IsNetFlowInstalled() && !(GetValues(@"Software\ValteMex\Orion\" + "NetFlow Traffic Analyzer").Contains("Version"));

        }
        #region sql wmi

        /// <summary>
        /// Stops the service, then starts it. Each half throws ConfigurationException on failure,
        /// so true comes back only after a full restart and a successful test connection.
        /// </summary>
        public static bool RestartSQLService(IDatabaseInfo databaseInfo)
        {
            ShutdownSQLServer(databaseInfo);
            StartSQLServer(databaseInfo);
            return true;
        }

        /// <summary>
        /// Resolves the host and the candidate service names through WmiHelper. Returns the first
        /// SMO WMI service on that host whose name is in the list, or null if none matches.
        /// </summary>
        private static Microsoft.SqlServer.Management.Smo.Wmi.Service GetSqlServerService(IDatabaseInfo databaseInfo)
        {

            var hostname = WmiHelper.GetServerHostname(databaseInfo.ServerName);
            var serviceNames = WmiHelper.GetSqlServerServiceNames(databaseInfo.ServerName);

            var computer = new ManagedComputer(hostname);
            foreach (Microsoft.SqlServer.Management.Smo.Wmi.Service service in computer.Services)
            {
                if (serviceNames.Contains(service.Name))
                    return service;
            }

            return null;
        }

        /// <summary>
        /// After Stop, polls the state once a second. timeout starts at 30 and is decremented
        /// before the check, so the loop throws on its 30th pass after 29 sleeps. Every exception
        /// here, including the ConfigurationException for a missing service, is wrapped in a new
        /// ConfigurationException with the stop-failure message.
        /// </summary>
        private static void ShutdownSQLServer(IDatabaseInfo databaseInfo)
        {
            try
            {
                Microsoft.SqlServer.Management.Smo.Wmi.Service service = GetSqlServerService(databaseInfo);
                if (service != null)
                {
                    service.Stop();
                }
                else
                {
                    throw new ConfigurationException(() => Resources.CWLIBCODE_TM0_282);
                }
                int timeout = 30;
                while (service.ServiceState != Microsoft.SqlServer.Management.Smo.Wmi.ServiceState.Stopped)
                {
                    timeout--;
                    if (timeout == 0)
                    {
                        throw new Exception("Cannot stop SQL server service in a timely manner.");
                    }
                    log.Debug("Waiting for SQL service stop");
                    Thread.Sleep(1000);
                    service.Refresh();
                }

            }
            catch (Exception ex)
            {
                log.ErrorFormat("Exception while stopping SQL Server: {0}", ex);
                throw new ConfigurationException(() => Resources.CWLIBCODE_TM0_295, ex);
            }

        }

        /// <summary>
        /// Start is followed by the same 29-second state poll as shutdown, then a connection test.
        /// ConfigurationExceptions pass through unchanged; anything else, including the poll
        /// timeout, is wrapped with the start-failure message.
        /// </summary>
        private static void StartSQLServer(IDatabaseInfo databaseInfo)
        {
            bool startedOk = false;
            try
            {
                Microsoft.SqlServer.Management.Smo.Wmi.Service service = GetSqlServerService(databaseInfo);
                if (service != null)
                {

                    try
                    {
                        service.Start();
                        startedOk = true;
                    }
                    catch (Exception ex)
                    {
                        log.Error("Exception calling start on SQL Server.", ex);
                        throw;
                    }
                    // If Start throws, the error is logged and rethrown, and the outer handler
                    // reports it to the caller as a ConfigurationException.
                    if (startedOk)
                    {
                        int timeout = 30;
                        while (service.ServiceState != Microsoft.SqlServer.Management.Smo.Wmi.ServiceState.Running)
                        {
                            timeout--;
                            if (timeout == 0)
                            {
                                throw new Exception("Cannot start SQL server service in a timely manner.");
                            }
                            log.Debug("Waiting for SQL service start");
                            Thread.Sleep(1000);
                            service.Refresh();
                        }
                        try
                        {
                            log.Debug("Clearing connection pool.");
                            // Pooled connections opened before the restart may no longer work, so
                            // all pools are cleared before the test.
                            System.Data.SqlClient.SqlConnection.ClearAllPools();
                            log.Debug("Connection pool empty.");
                            // Makes up to five attempts. The post-decrement leaves count at 4, 3,
                            // 2, 1 and 0 on the passes, so the fifth failure sees 0 and rethrows.
                            // Each earlier failure waits 10 seconds, so giving up takes about 40
                            // seconds plus the connect time.
                            int count = 5;
                            while (count-- > 0)
                            {
                                try
                                {
                                    // Creating and disposing SmoDbServer serves only as the
                                    // connection test. Success breaks out of the loop before the
                                    // sleep.
                                    using (new SmoDbServer(databaseInfo))
                                    {
                                    }
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    if (count == 0)
                                    {
                                        log.Error("Test SQL connection after restart failed.");
                                        throw;
                                    }
                                    else
                                    {
                                        log.Warn("Test SQL connection after restart failed, trying again...", ex);
                                    }
                                }
                                Thread.Sleep(10000);
                            }
                            log.Debug("Test connection succeeded.");
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("Exception while connecting to restarted SQL Server. {0}", ex);
                            throw new ConfigurationException(() => Resources.CWLIBCODE_TM0_296, ex);
                        }
                    }
                }
                else
                {
                    log.Error("Unable to find SQL Server service");
                    throw new ConfigurationException(() => Resources.CWLIBCODE_TM0_282);
                }
            }
            catch (ConfigurationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Exception while starting SQL Server. {0}", ex);
                throw new ConfigurationException(() => Resources.CWLIBCODE_TM0_297, ex);
            }
        }
        #endregion
        // kill the process of the specified service and disable its restart on failure
        public static void KillService(String serviceName)
        {
            // If the PID or its process cannot be resolved, the service is taken as already
            // stopped and the method returns without error. Restart on failure is turned off
            // before the kill so the SCM's recovery action does not bring the service back;
            // failures there are rethrown except for the two job services. A plain Kill is tried
            // first, then one with SeDebugPrivilege, and the method throws only if both fail.
            log.Warn("Trying to terminate service " + serviceName);

            // First, get the PID of the still-running process and kill it.
            // Retrieve the instance of the associated process
            Process associatedProcess;
            try
            {
                associatedProcess = Process.GetProcessById(GetServiceProcessID(serviceName));
            }
            catch (Exception)
            {
                // Looks like that service has stopped already
                log.WarnFormat("Cannot find service process; service '{0}' must have stopped already.", serviceName);
                return;
            }

            using (var manager = new ServiceControlManager())
            {
                try
                {
                    if (manager.HasRestartOnFailure(serviceName))
                        manager.DisableRestartOnFailure(serviceName);
                }
                catch (Exception)
                {
                    if (!serviceName.Equals("ValtemexJobEngine", StringComparison.InvariantCultureIgnoreCase) &&
                        !serviceName.Equals("ValtemexJobScheduler", StringComparison.InvariantCultureIgnoreCase))
                        throw;
                }

                bool killed = false;

                try
                {
                    associatedProcess.Kill();
                    killed = true;
                }
                catch
                {
                }

                if (!killed)
                {

                    PrivilegeClass.Privilege debugPriv = new PrivilegeClass.Privilege("SeDebugPrivilege");
                    try
                    {
                        log.Info("Setting debug privilege to kill service process");
                        debugPriv.Enable();
                        associatedProcess.Kill();
                        killed = true;

                        debugPriv.Revert();
                    }
                    catch (Exception ex)
                    {
                        // If the associatedProcess has already been killed, this call will fail.  
                        // We can ignore this failure.

                        // If we weren't able to kill the associatedProcess AND we failed to kill the 
                        // original service process, we have to throw. Something is seriously wrong 
                        // and isn't bypassable

                        if (!killed)
                        {
                            log.Error("Unable to kill service process", ex);
                            throw;
                        }
                    }
                }

            }
            log.InfoFormat("Service {0} terminated succesfully", serviceName);
        }

        /// <summary>
        /// Shared logger for every method of ServiceProcessor.
        /// </summary>
        static readonly Log log = new Log();
    }



    /// <summary>
    /// Runs a SQL script file in batches separated by go lines, over a connection the caller owns.
    /// Nothing here opens the connection, so it must already be open when ExecuteScalar runs.
    /// </summary>
    public class DBConfigProcessor
    {
        static readonly Log log = new Log();
        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private DBConfigProcessor()
        {
        }

        public static bool Process(System.Data.IDbConnection connection, ConfigurationProgressDelegate progress, string scriptFile, ConfigurationLogDelegate logger)
        {
            log.DebugFormat("Processing {0} DB config file...", scriptFile);
            string[] script;
            try
            {
                string scriptText;
                using (StreamReader reader = new StreamReader(scriptFile, Encoding.UTF8))
                {
                    reader.BaseStream.Position = 0;
                    scriptText = reader.ReadToEnd();
                }
                // With CRLF line endings, the '\n' stays at the start of the next line. Trim
                // removes it for the go test, and line breaks stay intact once '\r' is prepended
                // again.
                script = StripComments(scriptText).Split('\r');
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Failed on {0} script with error {1}", scriptFile, ex);
                throw new ConfigurationException(ex.Message);
            }

            // The LocaleThreadState scope is disposed after all batches have run, whether or not
            // one of them throws.
            using (LocaleThreadState.EnsurePrimaryLocale())
            {
                var sqlConn = connection as System.Data.SqlClient.SqlConnection;
                try
                {
                    if (sqlConn != null)
                    {
                        // Only SqlConnection exposes InfoMessage, so informational server messages
                        // are logged only for it. The static handler is detached in finally so
                        // that a reused connection does not log each message twice on later runs.
                        sqlConn.InfoMessage += sqlConn_InfoMessage;
                    }
                    StringBuilder partialQuery = new StringBuilder();
                    foreach (string scriptLine in script)
                    {
                        if (scriptLine.Trim().Equals("go", StringComparison.InvariantCultureIgnoreCase))
                        {
                            DBConfigProcessor.ExecuteSqlBatch(connection, SqlParser.SetOwner(partialQuery.ToString()), logger);
                            partialQuery.Clear();
                        }
                        else
                        {
                            partialQuery.Append('\r');
                            partialQuery.Append(scriptLine);
                        }
                    }
                }
                finally
                {
                    if (sqlConn != null)
                    {
                        sqlConn.InfoMessage -= sqlConn_InfoMessage;
                    }
                }
            }
            return true;
        }

        private static string StripComments(string s)
        {
            int start = 0;
            int ix = 0;
            StringBuilder sb = new StringBuilder();
            while (ix >= 0)
            {
                ix = s.IndexOf("/*", start, StringComparison.Ordinal);
                if (ix < 0)
                {
                    // No more comments
                    sb.Append(s.Substring(start));
                    break;
                }
                // Nothing is copied when a comment starts exactly where the previous one ended.
                if (ix != start)
                    sb.Append(s.Substring(start, ix - start));
                if (ix >= 0)
                {
                    ix = s.IndexOf("*/", ix + 2, StringComparison.Ordinal);
                    // When no closing marker exists, start moves to the end of the text, so the
                    // next pass appends nothing and stops.
                    start = ix < 0 ? s.Length : ix + 2;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Static handler, so one handler serves every connection Process attaches it to.
        /// </summary>
        private static void sqlConn_InfoMessage(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs e)
        {
            log.Info("SQL script message:" + e.Message);
        }

        /// <summary>
        /// Blank batches are skipped. The batch goes through TokenSubstitution.ParseWithDeferrals
        /// before it runs. Failures in that step and during execution each become a
        /// ConfigurationException with their own localized message; for execution failures, the
        /// error and the failing SQL are logged first.
        /// </summary>
        private static bool ExecuteSqlBatch(System.Data.IDbConnection connection, string sqlQuery, ConfigurationLogDelegate configLog)
        {
            if (sqlQuery.Trim() == "")
                return true;
            string sql;

            try
            {
                sql = TokenSubstitution.ParseWithDeferrals(sqlQuery);
            }
            catch (Exception ex1)
            {
                throw new ConfigurationException(() => string.Format(Resources.CWLIBCODE_TM0_264, ex1.Message));
            }

            var command = connection.CreateCommand();
            // Zero means no command timeout, so long-running batches are not cut off.
            command.CommandTimeout = 0;
            try
            {
                command.CommandText = sql;
                command.CommandType = System.Data.CommandType.Text;
                // ExecuteScalar runs the whole batch, and its result is discarded.
                command.ExecuteScalar();
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error while executing script - {0}.\r\n Error details: {1}\r\n Failing Sql command:\r\n{2}", ex.Message, ex, sql);
                throw new ConfigurationException(() => string.Format(Resources.CWLIBCODE_TM0_265, ex.Message));
            }
            finally
            {
                command.Dispose();
            }
            return true;
        }
    }
}
