/*
 * Runs power actions, guest shutdown, resource-setting lookup and snapshot listing on Hyper-V
 * virtual machines over WMI. CreateInstance reads the host's OS version and returns the V1 or V2
 * subclass, and that choice fixes the namespace every later connection uses. A state change goes
 * from RequestStateChangeMethod through GetVm, optionally ShutdownVM, then ProcessMethod,
 * MonitorProgress and PrepareResult. ProcessMethod either invokes the WMI method or, when the
 * resumedJobId given to the constructor holds a job path, only follows that job. ShutdownVM and
 * ProcessMethod read ResumedJobId and CancelRequest to decide whether a step still has to be sent.
 */
using System;
using System.Data.SqlTypes;
using System.Linq;
using System.Management;

using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Pollers.HyperV.WMI;

namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    using System.Collections.Generic;
    using System.Net;
    using System.Text.RegularExpressions;

    // These are using WMI
    // https://docs.microsoft.com/en-us/windows/win32/hyperv_v2/object-model--msvm-
    public abstract class HyperVManagementBase : ActionsManagementBase
    {
        // A class to hide details of unsuccessful/successful jobs
        protected class WmiJobResult
        {
            // just a return code of a Wmi invocation
            public ReturnCode ReturnCode { get; set; }

            // the root of a job instance (if job finished by error)
            public ManagementObject Job { get; set; }

            /// <summary>
            /// Set when a cancel is seen before the method is invoked, or when the job ends
            /// Terminated. PrepareResult checks it before ReturnCode, so a cancelled result never
            /// carries an error message from a return code.
            /// </summary>
            public bool IsCanceled { get; set; }
        }

        /// <summary>
        /// Namespace picks between these two paths by IsVirtualizationV2, and PrepareConnection
        /// puts the chosen one on every request after CreateInstance.
        /// </summary>
        private const string VirtualizationV1Namespace = @"root\virtualization";
        private const string VirtualizationV2Namespace = @"root\virtualization\v2";

        // minimum windows version which this job supports
        private static readonly System.Version VirtualizationV2MinOSVersion = new System.Version(6, 2, 0, 0);

        /// <summary>
        /// Read once, when the type is initialised, with true as the default. ShutdownVM passes it
        /// as the Force argument of InitiateShutdown.
        /// </summary>
        private static readonly bool ForceShutdown = ConfigSettingHelper.GetBool("ForceShutdown", true);

        /// <summary>
        /// Matches one parenthesised span whose inner parentheses are balanced, using .NET
        /// balancing groups. Each '(' pushes Br and each ')' pops it, and (?(Br)(?!)) fails the
        /// match while any '(' is still open. Example: in 'Failed (code (5))' it matches '(code
        /// (5))' as a single span, so Replace removes it whole.
        /// </summary>
        private static readonly Regex Rx = new Regex(
            @"\((?>[^\(\)]+|\((?<Br>)|\)(?<-Br>))*(?(Br)(?!))\)",
            RegexOptions.Compiled);

        /// <summary>
        /// Hyper-V ResourceType values compared with a setting's ResourceType property in
        /// GetResourceAllocationSettingData, which maps the caller's ManagementEnums.ResourceType
        /// onto these.
        /// </summary>
        protected enum ResourceType
        {
            [System.Runtime.Serialization.EnumMember]
            Processor = 3,

            [System.Runtime.Serialization.EnumMember]
            Memory = 4,
        }

        /// <summary>
        /// IPAddress.Parse throws on a string that is not an address, so a bad target fails here,
        /// before any WMI call is made.
        /// </summary>
        protected HyperVManagementBase(string targetIpAddress, ValteMex.Orion.Core.SharedCredentials.Credentials.UsernamePasswordCredential credentials, ValteMex.JobEngine.IJobProgressService progressService, string resumedJobId, bool isV2)
        {
            this.TargetIpAddress = IPAddress.Parse(targetIpAddress);
            this.Credentials = credentials;
            this.ProgressService = progressService;
            this.ResumedJobId = resumedJobId;
            this.IsVirtualizationV2 = isV2;
        }

        /// <summary>
        /// Set only at construction. It selects the namespace and is passed to
        /// HyperVPollerHelper.GetVmPowerState whenever EnabledState is turned into a power state.
        /// </summary>
        protected bool IsVirtualizationV2 { get; }

        protected string Namespace => this.IsVirtualizationV2 ? VirtualizationV2Namespace : VirtualizationV1Namespace;

        public static HyperVManagementBase CreateInstance(string targetIpAddress, ValteMex.Orion.Core.SharedCredentials.Credentials.UsernamePasswordCredential credentials, ValteMex.JobEngine.IJobProgressService progressService, string activeJob)
        {
            var globalSettings = new Orion.Pollers.Framework.WMI.WmiGlobalSettings();
            var settings = new Orion.Pollers.Framework.WMI.WmiSettings
            {
                TargetIP = IPAddress.Parse(targetIpAddress)
            };

            // The empty ObjectQuery only serves to build the connection request. The version query
            // is built separately below and run over this same connection.
            var request = Orion.Pollers.Framework.WMI.WmiHelper.CreateWmiRequest(
                new ObjectQuery(),
                globalSettings,
                settings,
                credentials);

            using (var wmiConnection = Orion.Pollers.Framework.WMI.WmiHelper.Manager.OpenConnection(request))
            {
                var osVersionStringRequest = Orion.Pollers.Framework.WMI.WmiHelper.CreateWmiRequest(
                    Net.WMI.WmiQueryBuilder.GetSelectQuery("win32_OperatingSystem", new[] { Win32OperatingSystemProperties.Version.ToString() }),
                    globalSettings,
                    settings,
                    credentials);
                var osVersionString = string.Empty;
                System.Version osVersion;
                using (var reader = Orion.Pollers.Framework.WMI.WmiHelper.Manager.Query(osVersionStringRequest, wmiConnection))
                {
                    while (reader.Read())
                    {
                        osVersionString = Net.WMI.WmiReaderHelper.ReadValue<string>(reader, Win32OperatingSystemProperties.Version.ToString());
                        // Only the first row is read.
                        break;
                    }
                }

                if (!System.Version.TryParse(osVersionString, out osVersion))
                {
                    osVersion = new System.Version(0, 0, 0, 0);
                    log.WarnFormat("Unable to parse OS version ({0}).", osVersionString);
                }
                if (osVersion >= VirtualizationV2MinOSVersion)
                {
                    log.DebugFormat("OS version is {0}, using \\root\\virtualization\\v2 namespace", osVersion);
                    return new HyperVManagementV2(targetIpAddress, credentials, progressService, activeJob);
                }

                log.DebugFormat("OS version is {0}, using \\root\\virtualization namespace", osVersion);
                return new HyperVManagement(targetIpAddress, credentials, progressService, activeJob);
            }
        }

        public override Common.VirtualizationPlatform GetPlatform()
        {
            return Common.VirtualizationPlatform.WindowsVirtualMachine;
        }

        /// <summary>
        /// Maps the action to a Hyper-V state code and finds the VM. For ShutdownGuestOS with a
        /// nonzero ShutdownMaxWait it first tries a guest shutdown; if that fails and no cancel is
        /// pending, it falls through to RequestStateChange with the action's own code. An
        /// InvalidState reply is rechecked against the VM's power state, so asking for the state
        /// the VM is already in counts as success. Exceptions are wrapped with the target address,
        /// and the VM and parameters are disposed on every path.
        /// </summary>
        public override Common.ManagementActions.VmManagementActionJobResult RequestStateChangeMethod(
            string vmManagedObjectId,
            ManagementEnums.ActionName action)
        {
            ManagementBaseObject inParams = null;
            ManagementObject vm = null;
            // -1 is the subclass's answer for an action it cannot map. It is rejected before any
            // connection is opened.
            var newStateRequestCode = this.TranslateNewStateRequestCode(action);
            if (newStateRequestCode == -1)
            {
                throw new ArgumentException("Unsupported action type", nameof(action));
            }

            try
            {
                string error;
                // connect to request manager
                vm = this.GetVm(vmManagedObjectId, out error);

                // GetVm returns null with a message for a VM that has no matching name or is not
                // in a usable operational state. That message becomes the failure result instead
                // of an exception.
                if (vm == null)
                {
                    return new ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult()
                    {
                        JobSucceed = false,
                        FailureMessage = error
                    };
                }

                // A zero ShutdownMaxWait skips the guest shutdown attempt and sends the state
                // change straight away.
                if (action == ManagementEnums.ActionName.ShutdownGuestOS &&
                    ShutdownMaxWait != TimeSpan.Zero)
                {
                    // True only when the VM read PoweredOff before the wait ran out. On false, the
                    // code goes on to the regular state change below unless a cancel was
                    // requested.
                    if (this.ShutdownVM(vm))
                    {
                        return new ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult()
                        {
                            JobSucceed = true,
                            FailureMessage = string.Empty
                        };
                    }
                    else
                    {
                        // A cancel requested during the shutdown attempt ends the action here,
                        // before the fallback state change is sent.
                        if (this.CancelRequest)
                        {
                            return this.PrepareResult(new HyperVManagementBase.WmiJobResult() { IsCanceled = true });
                        }
                    }
                }

                // prepare input parameters
                inParams = vm.GetMethodParameters(WmiMethodName.RequestStateChange.ToString());
                // The code from TranslateNewStateRequestCode becomes the RequestedState argument
                // of the VM's RequestStateChange method.
                inParams["RequestedState"] = newStateRequestCode;

                // apply operation
                var wmiJobResult = this.ProcessMethod(vm, inParams, WmiMethodName.RequestStateChange.ToString());
                // PrepareResult turns a null result, a cancel, a non-Completed return code or a
                // failed job into a failure result.
                var result = this.PrepareResult(wmiJobResult);

                // A null wmiJobResult, meaning no reply, is skipped here and so stays a failure.
                if (wmiJobResult != null && wmiJobResult.ReturnCode == ReturnCode.InvalidState)
                {
                    ushort state;
                    // vm holds the values last fetched, by GetVm or by ShutdownVM's refresh loop,
                    // so this is the state before the request took effect. A failed parse leaves
                    // state at 0.
                    ushort.TryParse(vm.Properties["EnabledState"].Value.ToString(), out state);
                    result.CurrentState = HyperVPollerHelper.GetVmPowerState(this.IsVirtualizationV2, state, null);

                    // && binds tighter than ||, so each line is one action and state pair.
                    // Example: PowerOn rejected with InvalidState while the VM already shows
                    // PoweredOn sets JobSucceed to true. FailureMessage keeps the InvalidState
                    // text that ProcessErrorByReturnCode set.
                    if (action == ManagementEnums.ActionName.PowerOn && result.CurrentState == Common.Models.VirtualMachineStateType.PoweredOn ||
                        action == ManagementEnums.ActionName.ShutdownGuestOS && result.CurrentState == Common.Models.VirtualMachineStateType.PoweredOff ||
                        action == ManagementEnums.ActionName.Suspend && result.CurrentState == Common.Models.VirtualMachineStateType.Suspended ||
                        action == ManagementEnums.ActionName.Reset && result.CurrentState == Common.Models.VirtualMachineStateType.Reset)
                    {
                        result.JobSucceed = true;
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // Formats the resource message with the target address and the exception text, and
                // keeps the original exception as InnerException.
                throw new Exception(string.Format(Strings.Resources.VIMLIBCODE_ZS0_17, TargetIpAddress, ex), ex);
            }
            finally
            {
                // Both objects are disposed whatever path was taken, including the early returns
                // above.
                if (inParams != null)
                {
                    inParams.Dispose();
                }

                if (vm != null)
                {
                    vm.Dispose();
                }
            }
        }

        /// <summary>
        /// Invokes methodName on managementObject and, if the call starts a WMI job, records it and
        /// follows it. It returns null when the invocation gives no output parameters. It returns a
        /// result holding only the return code when the call did not report Started or gave no job
        /// path. Otherwise it returns MonitorProgress's result. It serves both RequestStateChange
        /// on the VM and InitiateShutdown on the shutdown component.
        /// </summary>
        protected HyperVManagementBase.WmiJobResult ProcessMethod(ManagementObject managementObject, ManagementBaseObject inParams, string methodName)
        {
            log.InfoFormat("Starting management action for '{0}'", managementObject.Path.RelativePath);

            // check if task was cancelled
            if (CancelRequest)
            {
                // A cancel seen before the call returns without touching the host.
                return new HyperVManagementBase.WmiJobResult()
                {
                    IsCanceled = true
                };
            }

            string jobId;
            // A non-empty ResumedJobId other than the guest shutdown marker means an earlier run
            // already started the job, so the method is not invoked again and only its progress is
            // followed; this keeps a resumed action from being applied twice.
            if (string.IsNullOrEmpty(this.ResumedJobId) || this.ResumedJobId == GuestShutdownState)
            {
                var outParams = managementObject.InvokeMethod(methodName, inParams, null);

                // A missing reply is passed up as null, which PrepareResult turns into a failure
                // with a fixed resource message.
                if (outParams == null)
                {
                    log.Error("Communication failed");
                    return null;
                }

                // ReturnValue arrives as a uint and is cast to ReturnCode.
                var returnCode = (ReturnCode)(uint)outParams["ReturnValue"];

                // Job is the path of the started job in the output parameters. It is null when the
                // method created no job.
                jobId = outParams["Job"]?.ToString();

                // Example: ReturnValue Completed with no job path returns a result whose
                // ReturnCode is Completed and whose Job is null, which PrepareResult reports as
                // success.
                if (returnCode != ReturnCode.Started || String.IsNullOrEmpty(jobId))
                {
                    return new HyperVManagementBase.WmiJobResult()
                    {
                        ReturnCode = returnCode
                    };
                }

                // The job path is recorded through UpdateActiveJob before polling starts. The
                // resume branch below treats a ResumedJobId as such a path.
                this.UpdateActiveJob(jobId);
                this.UpdateProgress(0);

                log.DebugFormat("Management action for '{0}' started", managementObject.Path.RelativePath);
            }
            else
            {
                log.DebugFormat("Management action for '{0}' is being resumed", managementObject.Path.RelativePath);
                // The stored value is used directly as the WMI path of the job to follow.
                jobId = this.ResumedJobId;
            }

            return this.MonitorProgress(managementObject, jobId);
        }

        /// <summary>
        /// Binds to the job by path in the scope of the object the method ran on. It polls the job
        /// every SleepTimeoutMilliseconds while JobState is Starting, Running or ShuttingDown. Each
        /// round reports PercentComplete and, while CancelRequestSent is unset, asks the job to
        /// terminate when a cancel is requested. The loop has no time limit of its own: it ends
        /// when the job leaves those states or a WMI call throws.
        /// </summary>
        private HyperVManagementBase.WmiJobResult MonitorProgress(ManagementObject managementObject, string jobId)
        {
            // The job object is kept in the result so PrepareResult can read its final JobState
            // and error details.
            var job = new ManagementObject(managementObject.Scope, new ManagementPath(jobId), null);
            var result = new HyperVManagementBase.WmiJobResult
            {
                Job = job
            };

            // Fetches the current job properties before the first state check.
            job.Get(); // refresh the job object

            while ((ushort)job["JobState"] == (ushort)JobState.Starting ||
                   (ushort)job["JobState"] == (ushort)JobState.Running ||
                   (ushort)job["JobState"] == (ushort)JobState.ShuttingDown)
            {
                var percentComplete = job["PercentComplete"];
                if (percentComplete != null)
                {
                    log.DebugFormat("In progress... {0}% completed.", percentComplete);
                    // The value's text is parsed as an integer and reported, e.g. 40 for a job
                    // that is 40 percent done.
                    this.UpdateProgress(int.Parse(percentComplete.ToString()));
                }

                // Check if task was cancelled
                if (CancelRequest && !this.CancelRequestSent)
                {
                    // CancelRunningJob only logs when the job is not Cancellable or the request
                    // fails. The loop then keeps polling until the job ends by itself.
                    this.CancelRunningJob(job);
                    this.CancelRequestSent = true;
                }

                System.Threading.Thread.Sleep(SleepTimeoutMilliseconds);

                job.Get(); // refresh the job object
            }

            // A Terminated job counts as cancelled. ReturnCode is set to Completed
            // whatever the final state, so PrepareResult decides success from the job's JobState,
            // not from this code.
            result.IsCanceled = (ushort)job["JobState"] == (ushort)JobState.Terminated;
            result.ReturnCode = ReturnCode.Completed;
            return result;
        }

        /// <summary>
        /// Checks in order: null gives a fixed failure message, then IsCanceled, then a return code
        /// other than Completed, whose message comes from ProcessErrorByReturnCode. Last comes a
        /// job whose final JobState is not Completed, which gives its ErrorDescription with
        /// parenthesised spans removed, or a message ending in the numeric ErrorCode. JobSucceed is
        /// true only for a Completed code with either no job or a Completed job.
        /// </summary>
        protected ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult PrepareResult(HyperVManagementBase.WmiJobResult wmiJobResult)
        {
            if (wmiJobResult == null)
            {
                return new Common.ManagementActions.VmManagementActionJobResult()
                {
                    FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_19,
                    JobSucceed = false
                };
            }

            if (wmiJobResult.IsCanceled)
            {
                return new Common.ManagementActions.VmManagementActionJobResult()
                {
                    JobSucceed = false,
                    IsCanceled = true
                };
            }

            if (wmiJobResult.ReturnCode != ReturnCode.Completed)
            {
                var result = new Common.ManagementActions.VmManagementActionJobResult()
                {
                    JobSucceed = false
                };

                this.ProcessErrorByReturnCode(result, wmiJobResult.ReturnCode);
                return result;
            }

            var job = wmiJobResult.Job;
            // The job is present only when MonitorProgress ran, and its final JobState alone
            // decides success.
            if (job != null && (ushort)job["JobState"] != (ushort)JobState.Completed)
            {
                var errorCode = (ushort)job["ErrorCode"];
                var errorMessage = (string)job["ErrorDescription"];

                log.InfoFormat(
                    "Management action finished with error {0}: {1}",
                    errorCode,
                    (string)job["ErrorDescription"]);

                var result = new Common.ManagementActions.VmManagementActionJobResult()
                {
                    JobSucceed = false
                };

                // Example: ErrorCode 5 with an empty description gives the resource prefix
                // followed by '5'.
                if (string.IsNullOrEmpty(errorMessage))
                {
                    result.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_11 + errorCode;
                }
                else
                {
                    // removing the message duplication in the parentheses
                    result.FailureMessage = Rx.Replace(errorMessage, "");
                }

                return result;
            }

            log.Info("Management action finished successfully");
            return new Common.ManagementActions.VmManagementActionJobResult
            {
                FailureMessage = string.Empty,
                JobSucceed = true
            };
        }

        /// <summary>
        /// Sets a resource message for each listed return code. For any other code it keeps the
        /// message already on the result with parenthesised spans removed through Rx, or uses an
        /// empty string if that message is null.
        /// </summary>
        private void ProcessErrorByReturnCode(Common.ManagementActions.VmManagementActionJobResult actionJobResult, ReturnCode returnCode)
        {
            switch (returnCode)
            {
                case ReturnCode.Failed:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_1;
                    break;
                case ReturnCode.AccessDenied:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_2;
                    break;
                case ReturnCode.NotSupported:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_3;
                    break;
                case ReturnCode.Unknown:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_4;
                    break;
                case ReturnCode.InvalidParameter:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_5;
                    break;
                case ReturnCode.SystemInUse:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_6;
                    break;
                case ReturnCode.InvalidState:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_7;
                    break;
                case ReturnCode.IncorrectDataType:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_8;
                    break;
                case ReturnCode.SystemNotAvailable:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_9;
                    break;
                case ReturnCode.OutofMemory:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_10;
                    break;
                case ReturnCode.FileNotFound:
                    actionJobResult.FailureMessage = Strings.Resources.VIMLIBCODE_ZS0_30;
                    break;
                default:
                    actionJobResult.FailureMessage = actionJobResult.FailureMessage != null ? Rx.Replace(actionJobResult.FailureMessage, "") : "";
                    break;
            }
        }

        /// <summary>
        /// Sends RequestStateChange with Terminate to the job itself. Nothing is returned, so the
        /// caller never learns the outcome; failures are only logged. If the job then ends
        /// Terminated, MonitorProgress reports the action as cancelled.
        /// </summary>
        private void CancelRunningJob(ManagementObject job)
        {
            var jobId = job["InstanceID"];

            log.Debug(string.Format(
                "Canceling management job {0}",
                jobId));

            // A missing Cancellable property is treated the same as false.
            if (job["Cancellable"] == null || !(bool)job["Cancellable"])
            {
                log.Warn("Current job doesn't support termination!");
                return;
            }

            var inParams = job.GetMethodParameters("RequestStateChange");
            // The terminate value comes from the V2 JobRequestedState enum and is used for V1 and
            // V2 hosts alike.
            inParams["RequestedState"] = Pollers.HyperV.WMI.VirtualizationV2.JobRequestedState.Terminate;

            var outParams = job.InvokeMethod("RequestStateChange", inParams, null);
            if (outParams == null)
            {
                log.Error("Canceling job communication failed");
                return;
            }

            // Zero is taken as success, and any other value is logged with its code.
            var jobCancelReturnCode = (uint)outParams["ReturnValue"];
            if (jobCancelReturnCode != 0)
            {
                log.Error(string.Format(
                    "Canceling management job failed with error code: {0}",
                    jobCancelReturnCode));
                return;
            }

            log.Debug(string.Format(
                "Management action job {0} was canceled",
                jobId));
        }

        /// <summary>
        /// Opens a connection in the version's namespace and returns one instance of the named
        /// class. It throws ManagementException when the class has no instances. The returned
        /// object outlives the class and collection disposed here, so the caller holds it.
        /// </summary>
        protected ManagementObject GetService(string serviceName)
        {
            var hypervConnection = this.PrepareConnection(this.TargetIpAddress, this.Credentials);
            ManagementObject sn;
            ManagementPath snPath = new ManagementPath(serviceName);

            using (ManagementClass management = new ManagementClass(hypervConnection.Scope, snPath, null))
            {
                using (ManagementObjectCollection instances = management.GetInstances())
                {
                    // When several instances exist, the last one enumerated is used.
                    sn = instances.OfType<ManagementObject>().LastOrDefault();

                    if (sn == null)
                    {
                        var message = string.Format("Cannot get Msvm_VirtualSystemManagementService for Host: {0}", this.TargetIpAddress);
                        log.Error(message);
                        throw new ManagementException(message);
                    }
                }
            }

            return sn;
        }

        /// <summary>
        /// Builds a WMI request aimed at this.Namespace and opens it. The Msvm_ComputerSystem
        /// select over the MsvmComputerSystem names only fills the request; callers run their own
        /// queries on connection.Scope. The parameters are used rather than the instance fields,
        /// though both callers here pass the fields.
        /// </summary>
        protected Net.WMI.WmiConnection PrepareConnection(IPAddress targetIp, ValteMex.Orion.Core.SharedCredentials.Credentials.UsernamePasswordCredential credentials)
        {
            SelectQuery vmsQuery = Net.WMI.WmiQueryBuilder.GetSelectQuery("Msvm_ComputerSystem", Enum.GetNames(typeof(MsvmComputerSystem)));

            var globalSettings = new Orion.Pollers.Framework.WMI.WmiGlobalSettings();
            var settings = new Orion.Pollers.Framework.WMI.WmiSettings
            {
                TargetIP = targetIp
            };
            var request = Orion.Pollers.Framework.WMI.WmiHelper.CreateWmiRequest(
                vmsQuery,
                globalSettings,
                settings,
                credentials);

            // Points the request at the Hyper-V namespace chosen for this host's version instead
            // of the request's default.
            request.RootNamespace = this.Namespace;

            var connection = Orion.Pollers.Framework.WMI.WmiHelper.Manager.OpenConnection(request);

            log.InfoFormat("Connected to virtualization namespace {0}", connection.Scope.Path);

            return connection;
        }

        /// <summary>
        /// Queries Msvm_ComputerSystem by Name in the version's namespace. It returns the first
        /// instance whose Name matches ignoring case and whose OperationalStatus is empty or a
        /// single OK. More than one status, a single InService, or any other single non-OK status
        /// returns null with a resource message, and so does no matching name. An empty query
        /// result throws ManagementException instead.
        /// </summary>
        protected ManagementObject GetVm(string vmManagedObjectId, out string errorMessage)
        {
            errorMessage = string.Empty;
            ManagementObject result = null;

            // connect to requested scope
            Net.WMI.WmiConnection hypervConnection = this.PrepareConnection(this.TargetIpAddress, this.Credentials);
            log.InfoFormat("Connected to virtualization namespace {0}", hypervConnection.Scope.Path);

            // EscapeWqlString keeps the id inside the quoted literal. Example: an id a'b becomes
            // a\'b.
            string query = string.Format("select * from Msvm_ComputerSystem where Name='{0}'", EscapeWqlString(vmManagedObjectId));
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(hypervConnection.Scope, new ObjectQuery(query)))
            {
                using (ManagementObjectCollection instances = searcher.Get())
                {
                    if (instances.Count == 0)
                    {
                        var message = string.Format("Cannot get Msvm_VirtualSystemManagementService for Host: {0}", this.TargetIpAddress);
                        log.Error(message);
                        throw new ManagementException(message);
                    }

                    foreach (ManagementObject instance in instances)
                    {
                        // The query already filters by Name; this repeats the match with both
                        // sides lower-cased.
                        if (instance["Name"].ToString().ToLower() == vmManagedObjectId.ToLower())
                        {
                            var operationalStates = (ushort[])instance["OperationalStatus"];
                            if (operationalStates.Count() > 1)
                            {
                                errorMessage = Strings.Resources.VIMLIBCODE_VZ0_09;
                                return null;
                            }
                            else if (operationalStates.Count() == 1)
                            {
                                // Example: [OK] passes, [InService] or any other single value
                                // returns null, and [OK, InService] returns null because it holds
                                // two entries.
                                if (operationalStates[0] == (ushort)MsvmComputerSystemOperationalStatus.InService)
                                {
                                    errorMessage = Strings.Resources.VIMLIBCODE_VZ0_10;
                                    return null;
                                }
                                else if (operationalStates[0] != (ushort)MsvmComputerSystemOperationalStatus.OK)
                                {
                                    errorMessage = Strings.Resources.VIMLIBCODE_VZ0_11;
                                    return null;
                                }
                            }

                            result = instance;
                            break;
                        }
                    }

                    if (result == null)
                    {
                        errorMessage = Strings.Resources.VIMLIBCODE_VZ0_11;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Backslashes are doubled first and quotes escaped second, so the backslash added before
        /// each quote is not doubled again. Null passes through as null.
        /// </summary>
        private static string EscapeWqlString(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Keeps the first 14 characters of the CIM datetime, e.g. '20111118221304' from the
        /// example below, and parses them exactly. The parsed value has Kind Unspecified, which
        /// ToLocalTime treats as UTC, so the digits are shifted into the machine's zone. A value
        /// shorter than 14 characters makes Substring throw.
        /// </summary>
        protected static DateTime GetSnapshotTime(System.Management.ManagementObject managementObject)
        {
            // CreationTime format is like 20111118221304.570841-300
            // We don't handle the microseconds and timezone diff for simplicity
            return DateTime.ParseExact(managementObject["CreationTime"].ToString().Substring(0, "yyyyMMddHHmmss".Length), "yyyyMMddHHmmss", null).ToLocalTime();
        }

        /// <summary>
        /// Maps CPU to Msvm_ProcessorSettingData and MEM to Msvm_MemorySettingData. It searches the
        /// VM's related Msvm_VirtualSystemSettingData for an entry whose InstanceId contains the
        /// VM's Name, and returns the first related setting of the matching ResourceType with
        /// newValue written into it. Values are set on the local copy only; nothing here sends them
        /// to the host. Other resource types throw ArgumentException, and no match returns null
        /// with a message in error.
        /// </summary>
        protected ManagementObject GetResourceAllocationSettingData(ManagementObject vm, ManagementEnums.ResourceType resourceType, int newValue, out string error)
        {
            error = "";
            string setting;
            ResourceType hypervType;
            switch (resourceType)
            {
                case ManagementEnums.ResourceType.CPU:
                    setting = "Msvm_ProcessorSettingData";
                    hypervType = ResourceType.Processor;
                    break;
                case ManagementEnums.ResourceType.MEM:
                    setting = "Msvm_MemorySettingData";
                    hypervType = ResourceType.Memory;
                    break;
                default:
                    throw new ArgumentException(string.Format("Couldn't retrieve settings data. Invalid resource type: {0}", resourceType), "resourceType");
            }

            var settingsData = vm.GetRelated("Msvm_VirtualSystemsettingData");
            foreach (ManagementObject settingData in settingsData)
            {
                // Only setting data whose InstanceId contains the VM's Name is searched for the
                // resource.
                if (settingData["InstanceId"].ToString().Contains((string)vm["Name"]))
                {
                    var resourceAllocationSettingDatas = settingData.GetRelated(setting);
                    foreach (ManagementObject rasd in resourceAllocationSettingDatas)
                    {
                        if (Convert.ToUInt16(rasd["ResourceType"]) == (int)hypervType)
                        {
                            // With dynamic memory on, newValue becomes Limit, and VirtualQuantity
                            // is lowered only when it would exceed that limit. Example: newValue
                            // 4096 with VirtualQuantity 2048 keeps 2048, while newValue 1024
                            // lowers it to 1024. Otherwise newValue replaces VirtualQuantity, as
                            // for processors.
                            if (hypervType == ResourceType.Memory
                                && Convert.ToBoolean(rasd["DynamicMemoryEnabled"]))
                            {
                                rasd["Limit"] = newValue;
                                if (newValue < Convert.ToInt32(rasd["VirtualQuantity"]))
                                {
                                    rasd["VirtualQuantity"] = newValue;
                                }
                            }
                            else
                            {
                                rasd["VirtualQuantity"] = newValue;
                            }

                            return rasd;
                        }
                    }
                }
            }

            error = Strings.Resources.VIMLIBCODE_ZS0_18;
            return null;
        }

        /// <summary>
        /// The public overload always looks the VM up by id.
        /// </summary>
        public override Common.ManagementActions.VmManagementActionJobResult GetVirtualSystemSnapshots(string vmManagedObjectId) => this.GetVirtualSystemSnapshots(vmManagedObjectId, null);

        /// <summary>
        /// Uses the given VM object or looks it up, then turns all its setting data into snapshot
        /// entities. It links each entity to its parent by path and returns only entities without a
        /// parent as the root list. Fewer than two entities is reported as a failure. A VM passed
        /// in is disposed here too, by the using block. Exceptions become a failure result and are
        /// not rethrown.
        /// </summary>
        protected ValteMex.VIM.Common.ManagementActions.VmManagementActionJobResult GetVirtualSystemSnapshots(string vmManagedObjectId, ManagementObject vmManagedObject)
        {
            try
            {
                string errorMessage = string.Empty;
                using (ManagementObject vm = vmManagedObject ?? this.GetVm(vmManagedObjectId, out errorMessage))
                {
                    if (vm == null)
                    {
                        return new Common.ManagementActions.VmManagementActionJobResult()
                        {
                            JobSucceed = false,
                            FailureMessage = errorMessage
                        };
                    }

                    var vmSnapshots = this.GetVirtualSystemSnapshotsList(vm);

                    if (vmSnapshots.Count < 2)
                    {
                        return new Common.ManagementActions.VmManagementActionJobResult()
                        {
                            JobSucceed = false,
                            FailureMessage = Strings.Resources.VIMLIBCODE_VZ0_12
                        };
                    }

                    // set the children for found snapshots
                    var vmSnapshotDictionary = new Dictionary<string, ValteMex.VIM.Common.Models.SnapshotEntity>();
                    var vmSnapshotParentChildrenDictionary = new Dictionary<string, List<ValteMex.VIM.Common.Models.SnapshotEntity>>();
                    var vmSnapshotTreeList = new List<ValteMex.VIM.Common.Models.SnapshotEntity>();
                    foreach (var vmSnapshot in vmSnapshots)
                    {
                        // An entity with no Parent starts a root of the tree.
                        if (string.IsNullOrEmpty(vmSnapshot.ParentSnapshot))
                        {
                            vmSnapshotTreeList.Add(vmSnapshot);
                        }
                        else
                        {
                            if (!vmSnapshotParentChildrenDictionary.ContainsKey(vmSnapshot.ParentSnapshot))
                            {
                                vmSnapshotParentChildrenDictionary.Add(vmSnapshot.ParentSnapshot, new List<ValteMex.VIM.Common.Models.SnapshotEntity>());
                            }

                            vmSnapshotParentChildrenDictionary[vmSnapshot.ParentSnapshot].Add(vmSnapshot);
                        }

                        // Paths are unique because GetVirtualSystemSnapshotsList drops duplicate
                        // paths, so this Add never meets a repeat.
                        vmSnapshotDictionary.Add(vmSnapshot.Path, vmSnapshot);
                    }

                    foreach (var vmSnapshotParentChildren in vmSnapshotParentChildrenDictionary)
                    {
                        // Children are attached only after every entity is collected, so the order
                        // of the list does not matter. Each parent key must equal some entity's
                        // Path exactly; a key with no match makes this indexer throw, and the
                        // catch turns that into a failure result.
                        vmSnapshotDictionary[vmSnapshotParentChildren.Key].Children = vmSnapshotParentChildren.Value.ToArray();
                    }

                    return new Common.ManagementActions.VmManagementActionJobResult()
                    {
                        JobSucceed = true,
                        FailureMessage = string.Empty,
                        Data = vmSnapshotTreeList.ToArray()
                    };
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("HyperV management action error for node {0} - {1}", this.TargetIpAddress, ex);
                return new Common.ManagementActions.VmManagementActionJobResult()
                {
                    JobSucceed = false,
                    FailureMessage = string.Format(Strings.Resources.VIMLIBCODE_ZS0_17, this.TargetIpAddress, ex)
                };
            }
        }

        /// <summary>
        /// Builds one SnapshotEntity per related setting data, keyed by WMI path, with later
        /// duplicates dropped. It then flags the newest by CreationTime as IsLatest. The flag is
        /// skipped when only one entity exists, or when any entity that is not the current state
        /// has a CreationTime before SqlDateTime.MinValue.
        /// </summary>
        protected System.Collections.Generic.IList<Common.Models.SnapshotEntity> GetVirtualSystemSnapshotsList(ManagementObject vm)
        {
            using (var cllRelated = vm.GetRelated("Msvm_VirtualSystemsettingData"))
            {
                var settingsData = cllRelated.OfType<ManagementObject>().ToArray();

                var snapshotList = new Dictionary<string, ValteMex.VIM.Common.Models.SnapshotEntity>();
                foreach (var settingData in settingsData)
                {
                    var snapshot = new Common.Models.SnapshotEntity()
                    {
                        IsCurrentState = this.IsCurrentSnapshot(settingData),
                        Path = settingData.Path.Path,
                        Name = settingData["ElementName"].ToString(),
                        CreationTime = GetSnapshotTime(settingData),
                        ParentSnapshot = settingData["Parent"]?.ToString()
                    };
                    if (!snapshotList.ContainsKey(snapshot.Path))
                    {
                        snapshotList.Add(snapshot.Path, snapshot);
                    }
                }

                var isValidLatestTime = snapshotList
                    .All(s => s.Value.CreationTime >= (DateTime)SqlDateTime.MinValue || s.Value.IsCurrentState);

                // When several entities share the newest time, the first one enumerated gets the
                // flag.
                var latestSnapshot = isValidLatestTime ? snapshotList.FirstOrDefault(s => s.Value.CreationTime == snapshotList.Max(x => x.Value.CreationTime)).Value : null;

                // ContainsKey is always true here because latestSnapshot came from this
                // dictionary; Count > 1 leaves a lone entity unflagged.
                if (latestSnapshot != null && snapshotList.ContainsKey(latestSnapshot.Path) && snapshotList.Count > 1)
                {
                    snapshotList[latestSnapshot.Path].IsLatest = true;
                }

                return snapshotList.Values.ToList();
            }
        }

        /// <summary>
        /// Asks the VM's Msvm_ShutdownComponent for a guest shutdown, then polls EnabledState until
        /// the VM reads PoweredOff, which returns true, or ShutdownMaxWait passes, which returns
        /// false. With no ResumedJobId it invokes InitiateShutdown and records GuestShutdownState.
        /// With ResumedJobId equal to GuestShutdownState it skips the invoke and only waits. Any
        /// other ResumedJobId returns false at once, so the caller goes on to ProcessMethod, which
        /// resumes that job. Exceptions are logged and give false.
        /// </summary>
        protected bool ShutdownVM(ManagementObject vm)
        {
            if (vm == null)
            {
                throw new ArgumentNullException(nameof(vm));
            }

            try
            {
                using (var vmShutdownService = vm.GetRelated("Msvm_ShutdownComponent"))
                {
                    using (var shutdownService = vmShutdownService.Cast<ManagementObject>().FirstOrDefault())
                    {
                        if (shutdownService == null)
                        {
                            log.Warn("Unable to get reference to shutdown service.");
                            return false;
                        }

                        if (string.IsNullOrEmpty(this.ResumedJobId))
                        {
                            using (var inParams = shutdownService.GetMethodParameters(WmiMethodName.InitiateShutdown.ToString()))
                            {
                                inParams["Force"] = ForceShutdown;
                                inParams["Reason"] = string.Empty;

                                // The InitiateShutdown result is not checked; success is judged
                                // only by the polling below. If the call starts a job,
                                // ProcessMethod waits for that job before returning.
                                this.ProcessMethod(shutdownService, inParams, WmiMethodName.InitiateShutdown.ToString());
                            }

                            // Replaces any job path ProcessMethod recorded, so a resumed run
                            // enters the wait-only branch above.
                            this.UpdateActiveJob(GuestShutdownState);
                        }
                        else if (this.ResumedJobId != GuestShutdownState)
                        {
                            return false;
                        }

                        // Progress is set to 50 both after a fresh shutdown request and on a
                        // resumed wait.
                        this.UpdateProgress(50);

                        // wait until guest os is down or max delay occurred
                        DateTime startTime = DateTime.UtcNow;
                        // The state is checked at least once before the deadline is tested. The
                        // deadline is measured in UTC from this point; e.g. a 60 second
                        // ShutdownMaxWait polls until 60 seconds after startTime.
                        do
                        {
                            // Refreshes vm in place, so the caller's object ends up holding the
                            // latest EnabledState.
                            vm.Get();

                            // get current vm state
                            ushort state;
                            ushort.TryParse(vm.Properties["EnabledState"].Value.ToString(), out state);

                            // check if VM has been shutted down
                            if (HyperVPollerHelper.GetVmPowerState(this.IsVirtualizationV2, state, null) == ValteMex.VIM.Common.Models.VirtualMachineStateType.PoweredOff)
                            {
                                return true;
                            }

                            System.Threading.Thread.Sleep(SleepTimeoutMilliseconds);
                        }
                        while (startTime + ShutdownMaxWait > DateTime.UtcNow);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Warn("Unable to shutdown Guest OS.", ex);
                return false;
            }

            log.Warn("Unable to shutdown Guest OS within specified time period.");
            return false;
        }

        /// <summary>
        /// Returns the Hyper-V RequestedState value for the action, or -1 when the action is
        /// unsupported; RequestStateChangeMethod throws ArgumentException on -1.
        /// </summary>
        protected abstract int TranslateNewStateRequestCode(Common.Enums.ManagementEnums.ActionName actionName);

        /// <summary>
        /// Decides IsCurrentState for one setting data object; that flag exempts an entity from the
        /// CreationTime check in GetVirtualSystemSnapshotsList.
        /// </summary>
        protected abstract bool IsCurrentSnapshot(System.Management.ManagementObject snapshot);
    }
}
