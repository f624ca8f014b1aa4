/*
 * Empty serializable base required by the parameter type constraint of the job generics.
 */
namespace ValteMex.VIM.VMware.Jobs.OneTimeJobs
{
    using System;

    [Serializable]
    public class OneTimeJobParametersBase
    {
    }
}
