// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the values of one counter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    [XmlInclude(typeof(PerfMetricIntSeries))]
    public class PerfMetricSeries
    {
        public PerfMetricId id;
    }
}
