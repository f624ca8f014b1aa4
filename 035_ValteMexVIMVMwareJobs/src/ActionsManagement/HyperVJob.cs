/*
 * Builds the Hyper-V management object: reads the user name and password from the job's stored
 * credential XML and passes them, with the target IP, progress service and active job, to the
 * Hyper-V factory.
 */
using ValteMex.JobEngine;
using ValteMex.JobEngine.Security;
using ValteMex.JobEngine.Serialization;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.VIM.Common.ManagementActions;

namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    /// <summary>
    /// Job implementation for performing all hyper-v vm management actions
    /// </summary>
    public class HyperVJob : ManagementActionsJobBase
    {
        protected override IActionsManagement PrepareManager(ManagementJobDescriptionBase configuration,
            IJobProgressService progressService)
        {
            // The credential comes from the engine's job description rather than from the
            // configuration argument, so JobDescriptionService must already be set when this runs.
            var credential =
            SerializationHelper<UserNamePasswordCredential>.FromXml(JobDescriptionService.JobDescription.Credential.Data);

            string hostName = configuration.TargetIp;
            var snmpCredentials = new UsernamePasswordCredential
            {
                ID = 0,
                Name = "",
                Description = "",
                Password = credential.Password,
                Username = credential.UserName
            };

            return HyperVManagementBase.CreateInstance(
                hostName,
                snmpCredentials, progressService, configuration.ActiveJob);
        }
    }
}
