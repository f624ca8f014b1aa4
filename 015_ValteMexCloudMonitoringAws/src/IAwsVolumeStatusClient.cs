/*
 * Disposable client that reports status for the given volume ids as shared CloudVolumeStatus
 * models.
 */
using System;
using System.Collections.Generic;

using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.CloudMonitoring.Aws
{
    public interface IAwsVolumeStatusClient : IDisposable
    {
        IEnumerable<CloudVolumeStatus> DescribeVolumeStatus(IEnumerable<string> volumeIds);    
    }
}
