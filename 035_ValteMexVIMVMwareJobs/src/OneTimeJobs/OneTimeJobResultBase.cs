/*
 * Shared result fields: whether the job succeeded and its error text.
 */
namespace ValteMex.VIM.VMware.Jobs.OneTimeJobs
{
    using System;

    [Serializable]
    public abstract class OneTimeJobResultBase
    {
        public Boolean Success { get; set; }

        public String ErrorMessage { get; set; }
    }
}
