// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the integer values of one counter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PerfMetricIntSeries : PerfMetricSeries
    {
        public long[] value;
    }
}
