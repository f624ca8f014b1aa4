/*
 * Declares a poller contract that takes client settings, one region and a set of instance ids, and
 * returns a sequence of auto scaling instance results.
 */
using System.Collections.Generic;

using ValteMex.CloudMonitoring.Aws;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Pollers.CloudAWS
{
	public interface IAutoScalingInstancesPoller
	{
		IEnumerable<AutoScalingInstanceResult> PollAutoScalingInstances(AwsClientSettings awsClientSettings, AwsRegion region,
			IEnumerable<string> instanceId);
	}
}
