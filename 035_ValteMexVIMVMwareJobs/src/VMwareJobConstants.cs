/*
 * Integer codes for VMware job kinds and job outcome states; each enum numbers its members upward
 * from zero.
 */
namespace ValteMex.VIM.VMware.Jobs
{
    public enum VMwareJobType : int
    {
        ProbeJob = 0x0,
        ProbeJobForEdit,
        CredentialsTestProbeJob,
        CredentialsTestProbeJobWithStatusUpdate,
        VCenterPollingJob,
        /// <summary>
        /// Implicit numbering makes ESXPollingJob equal 5.
        /// </summary>
        ESXPollingJob
    }

    public enum VMwareJobState : int
    {
        Success = 0x0,
        BadCredentials,
        Error
    }
}
