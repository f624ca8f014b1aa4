/*
 * Returns the known AWS regions as AwsRegion records.
 */
using System.Collections.Generic;

namespace ValteMex.CloudMonitoring.Shared.AwsRegions
{
    public interface IAwsRegionsDal
    {
        IEnumerable<AwsRegion> GetRegions();
    }
}
