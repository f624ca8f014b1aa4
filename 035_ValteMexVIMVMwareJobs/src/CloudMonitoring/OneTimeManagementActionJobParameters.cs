/*
 * Serializable input for AwsManagementActionJob, naming one region, the instance id and the action
 * to run, plus the proxy that is passed into the AWS client settings.
 */
namespace ValteMex.VIM.VMware.Jobs.CloudMonitoring
{
    using System;

    using ValteMex.CloudMonitoring.Contract.Credentials;
    using ValteMex.CloudMonitoring.Shared.Configuration.Net;
    using ValteMex.VIM.VMware.Jobs.OneTimeJobs;
    using ValteMex.CloudMonitoring.Shared.AwsRegions;

    using ValteMex.VIM.Common.CloudMonitoring;

    [Serializable]
    public class OneTimeManagementActionJobParameters : OneTimeJobParametersBase
    {
        public AwsRegion Region { get; set; }

        public String InstanceId { get; set; }

        public CloudInstanceStateManagementAction Action { get; set; }

        public ProxyConfiguration Proxy { get; set; }
    }
}
