using System;
using System.Collections.Generic;
using ValteMex.Logging;
using ValteMex.VIM.Contract;
using Vim25Api;

namespace ValteMex.VIM.VMware.Util.VMwareService
{
    public static class VmwareVersionUtil
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// The web service versions that the server at the URL answers; the vSphere 2.5 (vim25) service is the one
        /// this code speaks.
        /// </summary>
        public static List<VmwareServiceVersion> GetSupportedVersions(string url)
        {
            var versions = new List<VmwareServiceVersion>();
            var service = new VimService { Url = url, Timeout = 30000 };
            try
            {
                service.RetrieveServiceContent(new ManagedObjectReference { type = "ServiceInstance", Value = "ServiceInstance" });
                versions.Add(VmwareServiceVersion.Vim25);
            }
            catch (Exception ex)
            {
                log.Warn(string.Format("The VMware service at {0} does not answer the vim25 API", url), ex);
            }
            finally
            {
                service.Dispose();
            }
            return versions;
        }
    }
}
