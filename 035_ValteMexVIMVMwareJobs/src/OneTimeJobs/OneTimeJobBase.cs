/*
 * Base for one-time jobs: subclasses implement Execute. CreateJobDescription records the runtime
 * type from GetType, so the executor later recreates that concrete subclass, which therefore needs
 * a public parameterless constructor.
 */
namespace ValteMex.VIM.VMware.Jobs.OneTimeJobs
{
    using ValteMex.JobEngine;

    public abstract class OneTimeJobBase<TResult, TParameters>: IOneTimeJob<TResult, TParameters>
        where TResult : OneTimeJobResultBase
        where TParameters : OneTimeJobParametersBase
    {
        public abstract TResult Execute(CredentialsContainer credentialsContainer, TParameters parameters);

        public JobDescription CreateJobDescription(Credential jobCredentials, TParameters parameters)
        {
            return OneTimeJobExecutor<TResult, TParameters>.CreateJobDescription(GetType(), jobCredentials, parameters);
        }
    }
}
