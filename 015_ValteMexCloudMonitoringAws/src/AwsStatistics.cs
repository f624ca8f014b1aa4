/*
 * Holds metric data points; the constructor rejects null and copies the sequence into a new list,
 * so later additions or removals on the source don't change it.
 */
using System.Collections.Generic;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;

namespace ValteMex.CloudMonitoring.Aws
{
    public class AwsStatistics
    {
        public IList<DataPoint> DataPoints { get; private set; }

        public AwsStatistics(IEnumerable<DataPoint> dataPoints)
        {
            if (dataPoints == null) throw new System.ArgumentNullException("dataPoints");

            DataPoints = new List<DataPoint>(dataPoints);
        }
    }
}
