/*
 * Carries both input and output of probing one address. The probe job fills the address, URI
 * templates, credentials and login flag, then reads back connection and login state, the service
 * URI used, about info, status and invalid credentials after the probe call.
 */
using System;
using System.Collections.Generic;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.VMware.Jobs
{
    public class VMwareProbeInfo
    {
        public string IPAddress { get; set; }

        public bool SuccessfullyConnected { get; set; }

        public bool SuccessfullyLogged { get; set; }

        public bool TryLogin { get; set; }

        public ServiceURI UsedServiceURI { get; set; }

        public List<ServiceURI> UriTemplates { get; set; }

        public List<VMwareCredential> Credentials { get; set; }

        public long CredentialPassedId { get; set; }

        public List<VMwareCredential> InvalidCredentials { get; set; }

        public AboutInfo About { get; set; }

        public String Status { get; set; }
    }
}
