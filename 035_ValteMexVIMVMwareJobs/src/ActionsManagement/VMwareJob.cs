/*
 * Builds the VMware action manager for a management job: it reads the stored credential and passes
 * it on with the host and connection settings from the job configuration.
 */
using ValteMex.Common;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Serialization;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.ManagementActions;

namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    public class VMwareJob : ManagementActionsJobBase
    {
        protected override IActionsManagement PrepareManager(ManagementJobDescriptionBase configuration, IJobProgressService progressService)
        {
            // The credential comes from the job description service's XML data, not from the
            // configuration argument.
            VMwareCredential vmwareCredential = SerializationHelper<VMwareCredential>.FromXml(this.JobDescriptionService.JobDescription.Credential.Data);
            // The VMware credential is copied into a UsernamePasswordCredential, with CredentialID
            // cast to int and Name left blank.
            UsernamePasswordCredential credentials = new UsernamePasswordCredential
            {
                ID = (int)vmwareCredential.CredentialID,
                Name = "",
                Description = vmwareCredential.Description,
                Password = vmwareCredential.Password,
                Username = vmwareCredential.Username
            };

            return new VMwareManagement(
                credentials,
                configuration.HostManagedObjectId,
                configuration.TargetIp,
                configuration.ServiceURI,
                configuration.APITimeout,
                configuration.ActiveJob,
                progressService);
        }
    }
}
