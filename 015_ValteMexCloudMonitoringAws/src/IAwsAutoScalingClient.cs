/*
 * Disposable client that lists auto scaling instances as shared result models.
 */
using System;
using System.Collections.Generic;

using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAwsAutoScalingClient : IDisposable
    {
        IEnumerable<AutoScalingInstanceResult> DescribeAutoScalingInstances();
    }
}
