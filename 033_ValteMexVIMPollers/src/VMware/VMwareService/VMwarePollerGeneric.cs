/*
 * Runs one VMware poll for a node and reports its outcome as a VMwarePollerResult. DoPoll checks
 * the settings type and credentials, fills the node address into the service URI template, then
 * connects. A login failure comes back as BadCredentials and any other connection exception as
 * Error, both as Failed results rather than thrown. After connecting it reads the API version,
 * builds the property description, merges entities requested by polling extensions, runs the Vim25
 * poll, and passes its class objects and session cookies to the extensions. Exceptions thrown
 * while polling or running extensions are not caught here and reach the caller, but the connection
 * is still disconnected first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;

using log4net;

using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;

using ValteMex.VIM.Pollers.VMware.Results;
using ValteMex.VIM.Pollers.VMware.Settings;
using ValteMex.VIM.VMware.Util;
using ValteMex.VIM.VMware.Util.VMwareService;
using ValteMex.VIM.Strings;
using ValteMex.VIM.Pollers.VMware.VMwareService.Vim25;
using Vim25Api;
using ValteMex.VIM.Contract;
using ValteMex.VIM.Common.VMWareAPI;

namespace ValteMex.VIM.Pollers.VMware.VMwareService
{
    /// <summary>
    /// Gets performance data from a VMware service, using PollingTask found in a PollerSettingsBase
    /// </summary>
    public class VMwarePollerGeneric : PollerBase
    {
        /// <summary>
        /// Published through Description together with the result type name.
        /// </summary>
        public static readonly string PollerType = "N.VMware.VMwareService.Generic";

        /// <summary>
        /// Chooses which resource string GetPollingErrorMessage uses as the message prefix.
        /// </summary>
        private enum PollingErrorMessageType
        {
            Polling,
            Connecting
        }

        /// <summary>
        /// Sets a log4net thread context property for its lifetime
        /// </summary>
        private class LogProperty : IDisposable
        {
            /// <summary>
            /// Kept so that Dispose removes the same key the constructor set.
            /// </summary>
            private string name;

            public LogProperty(string name, string value)
            {
                this.name = name;
                ThreadContext.Properties[name] = value;
            }

            public void Dispose()
            {
                // Removes the key outright, so a value set under that name before this object
                // existed is not restored.
                ThreadContext.Properties.Remove(name);
            }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new VMwarePollerResult();
        }

        /// <summary>
        /// Describes the poller
        /// </summary>
        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof(VMwarePollerResult).Name
                };
            }
        }

        public override PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings,
            PollerSettingsBase pollerSettings, Credential credentials)
        {
            // Any other settings type, including null, is rejected before connecting.
            var poller = pollerSettings as VMwarePollerSettings;
            if (poller == null) throw new ArgumentException("Poller settings must be of VMwarePollerSettings type");

            var creds = SettingsHelper.ValidateCredentials<UsernamePasswordCredential>(credentials);

            var sIp = poller.Address;
            // The address, formatted by IPAddressHelper.ToStringIpForUri, replaces the {0}
            // placeholder in the service URI template.
            var uri = string.Format(poller.Service.URI, IPAddressHelper.ToStringIpForUri(sIp));

            // Every log line written on this thread until the end of the block carries vmObject as
            // "<infrastructure type>:<address>".
            using (new LogProperty("vmObject", string.Format("{0}:{1}", poller.InfrastructureType, sIp)))
            {
                log.DebugFormat("VMware Polling Job starts Polling node {0} at {1}", sIp, DateTime.Now);

                /**** CONNECT ****/
                var vmwareConnection = new VMwareVim25Connection("ServiceInstance");
                try
                {
                    // The API timeout is passed in milliseconds, and the cast to int drops any
                    // fractional part.
                    vmwareConnection.Connect((int)poller.PollingTask.APITimeout.TotalMilliseconds, uri, creds.Username, creds.Password);
                }
                catch (VmwareLoginFailedException ex)
                {
                    // The returned message prefers the inner exception's text, when there is one,
                    // over the wrapper's own. Disconnect runs before returning because the later
                    // finally only covers the polling stage.
                    log.ErrorFormat("VMware Polling Job error for node {0} - error while connecting to VMware device: {1}", sIp, ex);
                    vmwareConnection.Disconnect();
                    return new VMwarePollerResult
                    {
                        Outcome = ResultState.Failed,
                        JobState = VMwareJobState.BadCredentials,
                        JobErrorMessage = GetPollingErrorMessage(PollingErrorMessageType.Connecting, ex.InnerException == null ? ex.Message : ex.InnerException.Message),
                        PollingTask = poller.PollingTask
                    };
                }
                catch (Exception ex)
                {
                    // Unable to Connect - Catch when connection string is invalid as well.
                    log.ErrorFormat("VMware Polling Job error for node {0} - error while connecting to VMware device: {1}", sIp, ex);
                    vmwareConnection.Disconnect();
                    return new VMwarePollerResult
                    {
                        Outcome = ResultState.Failed,
                        JobState = VMwareJobState.Error,
                        JobErrorMessage = GetPollingErrorMessage(PollingErrorMessageType.Connecting, ex.Message),
                        PollingTask = poller.PollingTask
                    };
                }

                try
                {
                    // we are going to poll, so let's set our API timeout for the service
                    vmwareConnection.Service.Timeout = (int)poller.PollingTask.APITimeout.TotalMilliseconds;
                    // Stays Unknown if the connection exposes no service content or about data,
                    // and that value is then passed on to the description and the extensions.
                    var apiVersion = VmwareApiVersion.Unknown;
                    if (vmwareConnection != null && vmwareConnection.ServiceContent != null && vmwareConnection.ServiceContent.about != null)
                        apiVersion = VmwareApiVersionHelper.Get(vmwareConnection.ServiceContent.about.apiVersion);
                    /**** Get Property Description ****/
                    // Use an empty description when only extensions are polled.
                    VMwareJobPropertyDescription jobDescription = poller.IsForExtensionsOnly ? GetEmptyPropertyDescription(apiVersion) : GetPropertyDescription(apiVersion);
                    log.DebugFormat("IsForExtensionsOnly: {0}, nodeId={1}, type={2}, IP={3}", poller.IsForExtensionsOnly, poller.NodeId, poller.InfrastructureType, poller.Address);
                    // Both description helpers log and return null when building throws. That ends
                    // the job with a Failed result and the VIMLIBCODE_AK0_17 message.
                    if (jobDescription == null)
                    {
                        // error while parsing property description
                        return new VMwarePollerResult
                        {
                            Outcome = ResultState.Failed,
                            JobState = VMwareJobState.Error,
                            JobErrorMessage = GetPollingErrorMessage(PollingErrorMessageType.Polling, Resources.VIMLIBCODE_AK0_17),
                            PollingTask = poller.PollingTask
                        };
                    }

                    /**** Poll ****/
                    var versions = VmwareVersionUtil.GetSupportedVersions(uri);
                    // Only Vim25 is handled, and any other answer from GetSupportedVersions ends
                    // in the unsupported-version result below.
                    if (versions.Contains(VmwareServiceVersion.Vim25))
                    {
                        VMwarePollerResult result;
                        try
                        {
                            var vimPoller = new VMwareVim25Poller(sIp);
                            // This first context has no class objects or login cookie because
                            // nothing has been polled yet. It only asks the extensions which
                            // entities they need.
                            var context = new VmwarePollingJobContext
                            {
                                ServiceVersion = VmwareServiceVersion.Vim25,
                                ApiVersion = apiVersion,
                                PollingInfrastructureType = poller.InfrastructureType,
                                SdkUri = uri,
                                NodeID = poller.NodeId,
                                ClassObjects = null,
                                LoginCookie = null,
                                IgnoredModules = poller.IgnoredModules,
                                PollingTask = poller.PollingTask
                            };
                            // Merges those entities into the description, adding classes,
                            // properties and counters that the base description lacks. For an
                            // extensions-only poll this is the sole source of queries.
                            jobDescription.AddAdditionalProperties(VmwarePollingExtensionLoader.Instance.GetPolledEntities(context));

                            // An extensions-only poll with nothing requested returns Success
                            // without calling Poll or the extensions. The finally blocks still
                            // release the content and disconnect.
                            if (poller.IsForExtensionsOnly)
                            {
                                // if no entities registered on extension poller, don't poll at all
                                if (jobDescription.Queries == null || !jobDescription.Queries.Any())
                                {
                                    return new VMwarePollerResult
                                    {
                                        Outcome = ResultState.Success,
                                        JobState = VMwareJobState.Success,
                                        IsForExtensionsOnly = true
                                    };
                                }
                            }
                            log.DebugFormat("VMware Polling - Vim25 Poll method starts for node {0} at {1}", sIp, DateTime.Now);
                            // Poll receives the open connection and the merged description. Its
                            // result supplies the infrastructure type and class objects used in
                            // the next step.
                            result = vimPoller.Poll(poller, jobDescription, vmwareConnection);
                            log.DebugFormat("VMware Polling - Vim25 Poll method finished for node {0} at {1}", sIp, DateTime.Now);

                            // execute extensions
                            context = new VmwarePollingJobContext
                            {
                                ServiceVersion = VmwareServiceVersion.Vim25,
                                ApiVersion = apiVersion,
                                PollingInfrastructureType = result.InfrastructureType,
                                SdkUri = uri,
                                NodeID = poller.NodeId,
                                ClassObjects = result.ClassObjects,
                                LoginCookie = vmwareConnection.GetCookieCollection(),
                                IgnoredModules = poller.IgnoredModules,
                                PollingTask = poller.PollingTask
                            };
                            // The second context carries the polled class objects, the
                            // infrastructure type reported by the poll and the connection's cookie
                            // collection. The extension outputs are stored on the result.
                            result.ExtensionResults = VmwarePollingExtensionLoader.Instance.ExecutePollExtensions(context);

                            result.Outcome = ResultState.Success;
                        }
                        finally
                        {
                            // release the service content
                            if (vmwareConnection != null) vmwareConnection.DisposeContent();
                        }

                        // By this point the service content has been released in the finally
                        // above, whether Poll succeeded or threw.
                        log.DebugFormat("VMware Job Polling node {0} finished at {1}", sIp, DateTime.Now);
                        result.Outcome = ResultState.Success;
                        return result;
                    }

                    // Reached when the URI reports no Vim25 support, and the result uses the
                    // Connecting prefix.
                    log.WarnFormat("VMware Polling error for node {0} - We don't support your version of environment", sIp);
                    return new VMwarePollerResult
                    {
                        Outcome = ResultState.Failed,
                        JobState = VMwareJobState.Error,
                        JobErrorMessage = GetPollingErrorMessage(PollingErrorMessageType.Connecting, "We don't support your version of environment"),
                        PollingTask = poller.PollingTask
                    };
                }
                finally
                {
                    // Disconnect errors are only logged, because an exception thrown from this
                    // finally would replace the result being returned or the exception already
                    // propagating.
                    try
                    {
                        vmwareConnection.Disconnect();
                    }
                    catch (Exception ex)
                    {
                        log.Warn("Unable to disconnect VMware connection", ex);
                    }
                }
            }
        }
        /// <summary>
        /// Any exception while building the full description, such as the ArgumentException from a
        /// counter name that is not four dot-separated parts, is logged and turned into null for
        /// DoPoll to report.
        /// </summary>
        private VMwareJobPropertyDescription GetPropertyDescription(VmwareApiVersion apiVersion)
        {
            VMwareJobPropertyDescription jobDescription = null;
            // note jobDescription can be null if a parse error occured
            try
            {
                jobDescription = VMwareJobPropertyDescription.Create(apiVersion);
            }
            catch (Exception ex)
            {
                log.Error("Can't get property description from JobDetailConfiguration", ex);
            }
            return jobDescription;
        }

        /// <summary>
        /// Same contract as GetPropertyDescription, for the empty description used by
        /// extensions-only polls.
        /// </summary>
        private VMwareJobPropertyDescription GetEmptyPropertyDescription(VmwareApiVersion apiVersion)
        {
            VMwareJobPropertyDescription jobDescription = null;
            // note jobDescription can be null if a parse error occured
            try
            {

                jobDescription = VMwareJobPropertyDescription.CreateEmpty(apiVersion);
            }
            catch (Exception ex)
            {
                log.Error("Can't get property description from JobDetailConfiguration", ex);
            }
            return jobDescription;
        }

        /// <summary>
        /// Picks VIMLIBCODE_AK0_15 for connection errors and VIMLIBCODE_AK0_14 otherwise, then
        /// appends the detail after " - " when there is one. For example, Connecting with "timeout"
        /// gives the AK0_15 text followed by " - timeout", while an empty or null detail returns
        /// the prefix alone.
        /// </summary>
        private string GetPollingErrorMessage(PollingErrorMessageType type, string description)
        {
            var message = Resources.VIMLIBCODE_AK0_14;
            
            if (type == PollingErrorMessageType.Connecting)
            {
                message = Resources.VIMLIBCODE_AK0_15;
            }

            if (String.IsNullOrEmpty(description))
            {
                return message;
            }

            return String.Format("{0} - {1}", message, description);
        }
    }
}
