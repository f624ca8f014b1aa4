using System;
using System.Net;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.VMware.Util.SSLPolicy;
using ConnectionState = ValteMex.VIM.VMware.Enums.ConnectionState;

namespace ValteMex.VIM.VMware.Util.VMwareService
{
    /// <summary>
    /// A connection to the VMware web service of one API version.
    /// </summary>
    public abstract class VMwareConnectionBase<TManagedObjectReference, TService>
        where TService : class, IDisposable
    {
        public ConnectionState State { get; protected set; }

        public TManagedObjectReference ServiceRef { get; protected set; }

        public TService Service { get; protected set; }

        public abstract TManagedObjectReference Root { get; }

        public abstract TManagedObjectReference PropCol { get; }

        public abstract TManagedObjectReference PerfManager { get; }

        public abstract CookieCollection GetCookieCollection();

        public abstract void Connect(int timeout, string url, string username, string password);

        public abstract void Connect(int timeout, string url);

        public abstract void Login(string login, string password);

        public abstract void Logout();

        public abstract void Disconnect();

        public abstract AboutInfo ParseServiceContent();

        /// <summary>
        /// Releases the web service proxy; the session on the server is left to Disconnect.
        /// </summary>
        public void DisposeContent()
        {
            if (Service != null)
            {
                Service.Dispose();
            }
        }

        /// <summary>
        /// VMware servers mostly run with self-signed certificates, so every certificate is accepted.
        /// </summary>
        protected void InitializeCertificatePolicy()
        {
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
        }

        protected static InfrastructureType GetInfrastructureType(string apiType)
        {
            switch (apiType)
            {
                case "VirtualCenter":
                    return InfrastructureType.VirtualCenter;
                case "HostAgent":
                    return InfrastructureType.ESX;
                default:
                    return InfrastructureType.Unknown;
            }
        }
    }
}
