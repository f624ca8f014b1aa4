/*
 * Contract for one-time jobs: describe a job from one credential and parameters, or execute it
 * with a credentials container for a typed result.
 */
using ValteMex.JobEngine;

namespace ValteMex.VIM.VMware.Jobs.OneTimeJobs
{
    public interface IOneTimeJob<out TResult, in TParameters> where TParameters : OneTimeJobParametersBase where TResult : OneTimeJobResultBase
    {
        JobDescription CreateJobDescription(Credential jobCredentials, TParameters parameters);

        TResult Execute(CredentialsContainer credentialsContainer, TParameters parameters);
    }
}
