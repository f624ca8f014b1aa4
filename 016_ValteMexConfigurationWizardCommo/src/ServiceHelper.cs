/*
 * Wraps Windows service queries and control for the configuration wizard. It finds a service by
 * name through the service control manager, reads its status, starts it and waits for it to run,
 * and reads or changes its start mode. Controllers obtained here are closed and disposed in
 * finally blocks once the single value needed has been read. Start mode is read from the service's
 * registry key and written by running sc config, so it works for stopped services too. Most
 * failures are logged and reported as null, false or an error message.
 */
using System;
using System.Management;
using System.ServiceProcess;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using Microsoft.Win32;

namespace ValteMex.ConfigurationWizard.Common
{
    public static class ServiceHelper
    {
        private static readonly Log log = new Log();
        private const string SnmpTrapServiceName = "SNMPTRAP";

        /// <summary>
        /// Compares names case-insensitively against every service the control manager lists and
        /// returns the first match. If enumeration fails, the error is logged and null is returned,
        /// the same as for a name that is not found.
        /// </summary>
        private static ServiceController FindService(string serviceName)
        {
            try
            {
                ServiceController[] rgController = ServiceController.GetServices();

                for (int nController = 0; nController < rgController.Length; nController++)
                {
                    if (String.Compare(rgController[nController].ServiceName, serviceName, true) == 0)
                    {
                        return rgController[nController];
                    }
                }
            }
            catch (Exception exc)
            {
                log.Error(String.Format("Exception during attempt to find service \"{0}\"", serviceName), exc);
            }

            return null;
        }

        /// <summary>
        /// A lookup failure reads as not installed, because FindService returns null in both cases.
        /// </summary>
        public static bool IsServiceInstalled(string serviceName)
        {
            ServiceController ctrl = null;

            try
            {
                ctrl = FindService(serviceName);
                return (ctrl != null);
            }
            finally
            {
                if (ctrl != null)
                {
                    ctrl.Close();
                    ctrl.Dispose();
                }
            }
        }

        //  returns null if service is not found
        public static ServiceControllerStatus? GetServiceStatus(string serviceName)
        {
            ServiceController ctrl = null;

            try
            {
                ctrl = FindService(serviceName);

                // Status is read before the finally block disposes the controller, so the value is
                // a snapshot taken at call time.
                return (ctrl != null) ? ctrl.Status : (ServiceControllerStatus?)null;
            }
            finally
            {
                if (ctrl != null)
                {
                    ctrl.Close();
                    ctrl.Dispose();
                }
            }
        }

        /// <summary>
        /// Uses the registry start mode, so the trap service counts here even when it is stopped,
        /// as long as its key exists and Start is 2 or 3.
        /// </summary>
        public static bool IsSNMPTrapServiceInstalledAndNotDisabled()
        {
            ServiceStartMode? startMode = GetServiceStartMode(SnmpTrapServiceName);

            return startMode.HasValue && startMode != ServiceStartMode.Disabled;
        }

        /// <summary>
        /// Returns true only when the trap service is found and its status is Running. Stopped,
        /// paused or missing all give false, and any exception is logged as a warning and gives
        /// false.
        /// </summary>
        public static bool IsSNMPTrapServiceInstalled()
        {
            bool isInstalled = false;
            ServiceController ctrl = null;

            try
            {
                ctrl = FindService(SnmpTrapServiceName);
                if (ctrl != null)
                {
                    isInstalled = (ctrl.Status == ServiceControllerStatus.Running);
                }
            }
            catch (Exception ex)
            {
                log.Warn("SNMP Trap Service check failed", ex);
                return false;
            }
            finally
            {
                if (ctrl != null)
                {
                    ctrl.Close();
                    ctrl.Dispose();
                }
            }

            return isInstalled;
        }

        /// <summary>
        /// Uses Settings.ServiceStateChangeTimeout, which is 60 seconds.
        /// </summary>
        public static bool StartService(string serviceName, out string errorMessage)
        {
            return StartService(serviceName, Settings.ServiceStateChangeTimeout, out errorMessage);
        }

        public static bool StartService(string serviceName, TimeSpan startTimeout, out string errorMessage)
        {
            errorMessage = String.Empty;

            try
            {
                // The constructor does not check that the service exists. For an unknown name the
                // Status read throws, which ends in the generic catch with the framework's message
                // in errorMessage.
                ServiceController ctrl = new ServiceController(serviceName);

                try
                {
                    // Start is issued only from Stopped. A service already starting or running
                    // goes straight to the wait, which returns at once if it is Running.
                    if (ctrl.Status == ServiceControllerStatus.Stopped)
                    {
                        ctrl.Start();
                    }

                    // WaitForStatus throws System.ServiceProcess.TimeoutException when Running is
                    // not reached within startTimeout, and the first catch handles that.
                    ctrl.WaitForStatus(ServiceControllerStatus.Running, startTimeout);

                    return true;
                }
                finally
                {
                    ctrl.Close();
                    ctrl.Dispose();
                }
            }
            catch (System.ServiceProcess.TimeoutException ex)
            {
                // Job engine and job scheduler can take a while to start, 
                // especially on older hardware or when performance is otherwise degraded. 
                // MessageBox maybe shown on expected situation (e.g. DB maintenance, so don't log as warn here.             
                if (!serviceName.Trim().Equals("ValtemexJobEngine") && !serviceName.Trim().Equals("ValtemexJobScheduler"))
                {
                    log.WarnFormat("Timeout starting service {0}. {1}", serviceName, ex);
                }
                errorMessage = String.Format("Error starting service \"{0}\".  Service did not start in a timely manner. Please check the service state in Orion Service Manager.", serviceName);
            }
            catch (Exception exc)
            {               
                // Start failures of ValtemexJobEngine and ValtemexJobScheduler are not logged
                // here, though errorMessage is still filled for the caller.
                if (!serviceName.Trim().Equals("ValtemexJobEngine") && !serviceName.Trim().Equals("ValtemexJobScheduler"))
                {
                    log.WarnFormat("Exception starting service {0}. {1}", serviceName, exc);
                    log.Warn(exc);
                    log.Warn("inner exception", exc.InnerException);
                }
                errorMessage = "Error starting Service (" + serviceName + "), " + exc.Message;
            }

            return false;
        }

        /// <summary>
        /// Convenience overload that discards both the success flag and the error message.
        /// </summary>
        public static void StartService(string serviceName)
        {
            string errorMessage;
            StartService(serviceName, out errorMessage);
        }

        /// <summary>
        /// OpenSubKey returns null when the service has no key, and GetServiceStartMode reads that
        /// as not installed.
        /// </summary>
        private static RegistryKey OpenServiceKey(string serviceName, bool writable)
        {
            return Registry.LocalMachine.OpenSubKey(String.Format(@"SYSTEM\CurrentControlSet\Services\{0}", serviceName), writable);
        }

        /// <summary>
        /// Returns service start mode, requested from service registry key.
        /// null if service is not found
        /// </summary>
        public static ServiceStartMode? GetServiceStartMode(string serviceName)
        {
            try
            {

                using (RegistryKey serviceKey = OpenServiceKey(serviceName, false))
                {
                    if (serviceKey == null)
                    {
                        log.DebugFormat("Service \"{0}\" is not installed ", serviceName);
                        return null;
                    }

                    // A missing Start value makes GetValue return null and the cast throw, so the
                    // outer catch logs it and returns null.
                    int startModeValue = (int)serviceKey.GetValue("Start");

                    ServiceStartMode startMode;
                    // Only Start values 2, 3 and 4 are mapped; any other value throws and likewise
                    // ends as null from the catch.
                    switch (startModeValue)
                    {
                        case 2:
                            startMode = ServiceStartMode.Automatic;
                            break;
                        case 3:
                            startMode = ServiceStartMode.Manual;
                            break;
                        case 4:
                            startMode = ServiceStartMode.Disabled;
                            break;
                        default:
                            throw new Exception(String.Format("Unexpected Start value {0} for service {1}", startModeValue, serviceName));
                    }

                    log.InfoFormat("Start mode for service {0} is {1}.", serviceName, startMode);
                    return startMode;
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Failed to get start mode for service {0}. {1}", serviceName, ex);
                return default(ServiceStartMode?);
            }
        }

        static public void SetServiceStartMode(string serviceName, ServiceStartMode startMode)
        {
            try
            {
                string startModeString;
                // Converts the enum to the keywords sc config accepts after start=: auto, disabled
                // and demand. Other members such as Boot or System throw, and the catch logs them.
                switch (startMode)
                {
                    case ServiceStartMode.Automatic:
                        startModeString = "auto";
                        break;
                    case ServiceStartMode.Disabled:
                        startModeString = "disabled";
                        break;
                    case ServiceStartMode.Manual:
                        startModeString = "demand";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("startMode");
                }

                log.InfoFormat("Setting start mode for service {0} to {1}.", serviceName, startMode);
                // Quotes are stripped from the name so it cannot end the quoted argument early; sc
                // needs the space after "start=" to parse the value.
                ProcessRunner.Run("sc", String.Format("config \"{0}\" start= {1}", serviceName.Replace("\"", String.Empty), startModeString));
            }
            catch (Exception ex)
            {
                // Failures are only logged, so callers cannot tell from this method whether the
                // start mode changed.
                log.ErrorFormat("Failed to set start mode for service {0} to {1}. {2}", serviceName, startMode, ex);
            }            
        }
    }
}
