/*
 * Result of the instance-listing job, which adds the found instances to the base success flag and
 * message; the list starts empty rather than null.
 */
using ValteMex.VIM.Common.Models.CloudMonitoring;
using ValteMex.VIM.VMware.Jobs.OneTimeJobs;

namespace ValteMex.VIM.VMware.Jobs.CloudMonitoring
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class CloudInstancesJobResult : OneTimeJobResultBase
    {
        public CloudInstancesJobResult()
        {
            CloudInstances = new List<AwsCloudInstance>();
        }

        public List<AwsCloudInstance> CloudInstances { get; set; }
    }
}
