/*
 * Holds one session with a vSphere web service through the vim25 SOAP proxy. The constructor fixes
 * the service instance reference. Connect creates the proxy and fetches the service content, which
 * supplies Root, PropCol, PerfManager and the session manager. The four-argument Connect then logs
 * in and marks the connection Connected. Disconnect logs out only when a session exists and resets
 * State whenever a proxy exists, so the same object can connect again.
 */
using System;
using System.Net;
using System.Web.Services.Protocols;
using ValteMex.Logging;
using ValteMex.VIM.Common.Models;
using Vim25Api;
using AboutInfo = ValteMex.VIM.Common.Models.AboutInfo;
using ConnectionState = ValteMex.VIM.VMware.Enums.ConnectionState;

namespace ValteMex.VIM.VMware.Util.VMwareService
{
    public class VMwareVim25Connection : VMwareConnectionBase<ManagedObjectReference, VimService>
    {
        private static readonly Log log = new Log();
        /// <summary>
        /// Null until Connect has run; the reference properties below then return null instead of
        /// throwing.
        /// </summary>
        private ServiceContent vimServiceContent;
        /// <summary>
        /// Set by Login and cleared by Logout and Disconnect; Disconnect uses it to skip the server
        /// logout when no session was opened.
        /// </summary>
        private UserSession userSession;

        public override ManagedObjectReference Root
        {
            get
            {
                return vimServiceContent == null ? null : vimServiceContent.rootFolder;
            }
        }

        public override ManagedObjectReference PropCol
        {
            get
            {
                return vimServiceContent == null ? null : vimServiceContent.propertyCollector;
            }
        }

        public override ManagedObjectReference PerfManager
        {
            get
            {
                return vimServiceContent == null ? null : vimServiceContent.perfManager;
            }
        }

        public ServiceContent ServiceContent
        {
            get
            {
                return vimServiceContent;
            }
        }

        public VMwareVim25Connection(string svcRefVal)
        {
            State = ConnectionState.Disconnected;
            // ServicePointManager.CertificatePolicy is process-wide, so this setting affects every
            // connection in the process, not only this one.
            InitializeCertificatePolicy();
            ServiceRef = new ManagedObjectReference
            {
                type = "ServiceInstance",
                Value = svcRefVal
            };
        }

        public override CookieCollection GetCookieCollection()
        {
            // Requires Connect; returns the cookies the server has set for the service URL in this
            // connection's container.
            return Service.CookieContainer.GetCookies(new Uri(Service.Url));
        }

        public override void Connect(int timeout, string url, string username, string password)
        {
            Connect(timeout, url);
            // No login is attempted when the service content has no session manager.
            if (vimServiceContent.sessionManager != null)
            {
                Login(username, password);
            }
            State = ConnectionState.Connected;
        }

        public override void Connect(int timeout, string url)
        {
            // Reconnecting first logs out of the previous session and resets State.
            if (Service != null)
            {
                Disconnect();
            }
            Service = new VimService
            {
                Url = url,
                Timeout = timeout,
                CookieContainer = new CookieContainer()
            };
            vimServiceContent = Service.RetrieveServiceContent(ServiceRef);
        }

        /// <summary>
        /// A login that the server refuses for the user name or password ends in <see cref="VmwareLoginFailedException"/>.
        /// </summary>
        public override void Login(string login, string password)
        {
            try
            {
                userSession = Service.Login(vimServiceContent.sessionManager, login, password, null);
            }
            catch (SoapException ex)
            {
                // Only a fault detail whose first element is InvalidLoginFault becomes
                // VmwareLoginFailedException; other SOAP faults are rethrown unchanged with their
                // stack.
                if (ex.Detail != null && ex.Detail.FirstChild != null && ex.Detail.FirstChild.LocalName == "InvalidLoginFault")
                {
                    throw new VmwareLoginFailedException(string.Format("Login of user {0} to {1} failed: {2}", login, Service.Url, ex.Message), ex);
                }
                throw;
            }
        }

        public override void Logout()
        {
            Service.Logout(vimServiceContent.sessionManager);
            userSession = null;
        }

        public override void Disconnect()
        {
            if (Service != null)
            {
                try
                {
                    if (vimServiceContent != null && userSession != null)
                    {
                        Service.Logout(vimServiceContent.sessionManager);
                    }
                }
                catch (Exception ex)
                {
                    log.Warn("Unable to logout VMware connection", ex);
                }
                finally
                {
                    // The finally block resets the session and State even when the server logout
                    // fails, which is only logged.
                    userSession = null;
                    State = ConnectionState.Disconnected;
                }
            }
        }

        public override AboutInfo ParseServiceContent()
        {
            AboutInfo aboutInfo = new AboutInfo();

            // Before Connect, an empty AboutInfo is returned rather than an error.
            if (vimServiceContent == null)
                return aboutInfo;

            aboutInfo.FullName = vimServiceContent.about.fullName;
            aboutInfo.ProductName = vimServiceContent.about.name;
            aboutInfo.ProductVersion = vimServiceContent.about.version;
            // apiType "VirtualCenter" maps to VirtualCenter and "HostAgent" to ESX; any other text
            // gives Unknown.
            aboutInfo.InfrastuctureType = GetInfrastructureType(vimServiceContent.about.apiType);
            return aboutInfo;
        }
    }
}
