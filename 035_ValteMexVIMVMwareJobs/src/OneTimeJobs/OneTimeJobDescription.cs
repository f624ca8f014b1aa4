/*
 * Inner job description: the concrete job's type name and its parameters serialized as XML.
 */
namespace ValteMex.VIM.VMware.Jobs.OneTimeJobs
{
    using System;

    [Serializable]
    public class OneTimeJobDescription
    {
        public String TypeName { get; set; }

        public String Parameters { get; set; }
    }
}
