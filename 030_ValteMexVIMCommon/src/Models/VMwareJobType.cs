/*
 * Kinds of VMware jobs, each given an explicit value from 0 to 4.
 */
namespace ValteMex.VIM.Common.Models
{
    public enum VMwareJobType
    {
        ProbeJob = 0,
        ProbeJobForEdit = 1,
        CredentialsTestProbeJob = 2,
        CredentialsTestProbeJobWithStatusUpdate = 3,
        VmManagementJob = 4
    }
}
