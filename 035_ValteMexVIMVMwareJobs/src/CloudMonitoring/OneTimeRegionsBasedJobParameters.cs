/*
 * Serializable input for AwsGetVirtualMachinesJob: the AWS regions to search and the proxy, both
 * copied unchanged into the poller settings.
 */
namespace ValteMex.VIM.VMware.Jobs.CloudMonitoring
{
    using System;

    using ValteMex.CloudMonitoring.Contract.Credentials;
    using ValteMex.CloudMonitoring.Shared.Configuration.Net;
    using ValteMex.VIM.VMware.Jobs.OneTimeJobs;
    using ValteMex.CloudMonitoring.Shared.AwsRegions;

    [Serializable]
    public class OneTimeRegionsBasedJobParameters : OneTimeJobParametersBase
    {
        public AwsRegion[] Regions { get; set; }

        public ProxyConfiguration Proxy { get; set; }
    }
}
