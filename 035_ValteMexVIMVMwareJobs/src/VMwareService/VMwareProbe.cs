/*
 * Tests whether a VMware endpoint at an IP address can be reached and, optionally, logged into.
 * ProbeConnect tries each URI template in order until one connects, then reads the service
 * content. It then hands over to TryLogin, which tries each credential until one logs in and then
 * logs out again through TryLogout. Results are written back into the passed VMwareProbeInfo, and
 * the return value says whether the whole probe succeeded.
 */
namespace ValteMex.VIM.VMware.Jobs.VMwareService
{
    using System;
    using System.Collections.Generic;

    using Vim25Api;

    using ValteMex.Logging;
    using ValteMex.Orion.Core.Common;
    using ValteMex.VIM.Common.Models;
    using ValteMex.VIM.VMware.Util;
    using ValteMex.VIM.VMware.Util.VMwareService;

    /// <summary>
    /// Class for testing connection to VMware.
    /// </summary>
    public class VMwareProbe
    {
        /// <summary>
        /// One connection object is shared by every attempt of this probe, so templates and logins
        /// are tried on it one after another.
        /// </summary>
        public VMwareVim25Connection Connection = new VMwareVim25Connection("ServiceInstance");

        /// <summary>
        /// Logger instance
        /// </summary>
        private static readonly Log log = new Log();

        public bool ProbeConnect(VMwareProbeInfo vMwareProbeInfo, int timeout)
        {
            // A null or empty template list throws before any attempt is made.
            if (vMwareProbeInfo.UriTemplates == null || (vMwareProbeInfo.UriTemplates != null && vMwareProbeInfo.UriTemplates.Count == 0))
            {
                throw new InvalidOperationException("You have to pass some UriTemplates to this method.");
            }

            // Resetting the flags makes a reused probe info object report only this run's outcome.
            vMwareProbeInfo.SuccessfullyConnected = false;
            vMwareProbeInfo.SuccessfullyLogged = false;

            foreach (ServiceURI uriTemplate in vMwareProbeInfo.UriTemplates)
            {
                // Each template is a format string whose {0} receives the IP address in URI form.
                // The first template that connects wins, and the break skips the later ones.
                string uri = String.Format(uriTemplate.URI, IPAddressHelper.ToStringIpForUri(vMwareProbeInfo.IPAddress));

                try
                {
                    Connection.Connect(timeout, uri);

                    vMwareProbeInfo.SuccessfullyConnected = true;
                    log.DebugFormat("VmwareProbe.ProbeConnect: Successfully connected to {0}", vMwareProbeInfo.IPAddress);

                    vMwareProbeInfo.About = Connection.ParseServiceContent();
                    vMwareProbeInfo.UsedServiceURI = uriTemplate;

                    if (vMwareProbeInfo.TryLogin)
                    {
                        this.TryLogin(vMwareProbeInfo);
                    }

                    break;
                }
                catch (Exception ex)
                {
                    // Failures from Connect, ParseServiceContent or TryLogin all land here. At
                    // trace level the exception is logged too; at debug level only the URI is
                    // logged, as a warning; otherwise it is logged as info.
                    if (log.IsTraceEnabled)
                    {
                        log.Warn(String.Format("Cannot connect to a VMware node on {0}", uri), ex);
                    }
                    else if (log.IsDebugEnabled)
                    {
                        log.Warn(String.Format("Cannot connect to a VMware node on {0}", uri));
                    }
                    else
                    {
                        log.Info(String.Format("Cannot connect to a VMware node on {0}", uri));
                    }
                }
            }

            // Connected with login requested and achieved, or connected without login, returns
            // true with status "OK". Connected without a successful login gives "Cannot Login",
            // replacing the status that TryLogin set. No connection at all gives the template/IP
            // message.
            if (vMwareProbeInfo.SuccessfullyConnected)
            {
                if (vMwareProbeInfo.TryLogin)
                {
                    if (vMwareProbeInfo.SuccessfullyLogged)
                    {
                        vMwareProbeInfo.Status = "OK";
                        log.InfoFormat("Successfully connected and logged in to VMware node {0}", vMwareProbeInfo.IPAddress);
                        return true;
                    }

                    vMwareProbeInfo.Status = "Cannot Login";
                    return false;
                }

                log.InfoFormat("Successfully connected to VMware node {0}", vMwareProbeInfo.IPAddress);
                vMwareProbeInfo.Status = "OK";
                return true;
            }

            vMwareProbeInfo.Status = "Cannot connect with provided Uri templates or IP address";
            return false;
        }

        /// <summary>
        /// Tries to login with credentials attached to the vMwareProbeInfo
        /// </summary>
        /// <param name="vMwareProbeInfo">Probe info object</param>
        private void TryLogin(VMwareProbeInfo vMwareProbeInfo)
        {
            // A null or empty credential list throws InvalidOperationException, which the caller's
            // catch treats as a failed attempt on that template.
            if (vMwareProbeInfo.Credentials == null || (vMwareProbeInfo.Credentials != null && vMwareProbeInfo.Credentials.Count == 0))
            {
                throw new InvalidOperationException("You have to add some credentials in probeInfo.Credentials to this method.");
            }

            vMwareProbeInfo.SuccessfullyLogged = false;

            // Credentials are tried in list order, and each failing one is appended to
            // InvalidCredentials, which is created on first need. For example, with three
            // credentials where the second works, only the first is recorded as invalid and the
            // third is never tried.
            foreach (var credential in vMwareProbeInfo.Credentials)
            {
                try
                {
                    Connection.Login(credential.Username, credential.Password);

                    vMwareProbeInfo.SuccessfullyLogged = true;
                    log.DebugFormat("VmwareProbe.ProbeConnect: Successfully logged to {0}", vMwareProbeInfo.IPAddress);
                    vMwareProbeInfo.CredentialPassedId = credential.CredentialID;
                    // The probe logs out right after a successful login; CredentialPassedId names
                    // the credential that worked.
                    this.TryLogout();

                    if (vMwareProbeInfo.SuccessfullyLogged)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    if (vMwareProbeInfo.InvalidCredentials == null)
                    {
                        vMwareProbeInfo.InvalidCredentials = new List<VMwareCredential>();
                    }

                    vMwareProbeInfo.InvalidCredentials.Add(credential);

                    if (log.IsTraceEnabled)
                    {
                        log.Warn("Cannot login to a VMware node", ex);
                    }
                    else if (log.IsDebugEnabled)
                    {
                        log.Warn("Cannot login to a VMware node");
                    }
                    else
                    {
                        log.Info("Cannot login to a VMware node");
                    }
                }
            }

            if (!vMwareProbeInfo.SuccessfullyLogged)
            {
                vMwareProbeInfo.Status = "Cannot login with any assigned credential";
                return;
            }
        }

        /// <summary>
        /// Tries to do a logout
        /// </summary>
        private void TryLogout()
        {
            try
            {
                // A logout error is only logged as a warning, so it never undoes a login already
                // counted as successful.
                Connection.Logout();
            }
            catch (Exception ex)
            {
                log.Warn("VMwareProbe: Cannot Logout after Probe login: " + ex.Message);
            }
        }
    }
}
