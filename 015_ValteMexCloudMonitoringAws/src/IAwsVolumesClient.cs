/*
 * Disposable client that lists volumes for the given instance ids as shared CloudVolume models.
 */
using System;
using System.Collections.Generic;

using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAwsVolumesClient : IDisposable
    {
        IEnumerable<CloudVolume> DescribeVolumes(IEnumerable<string> instanceIds);
    }
}
