// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the performance samples of one entity

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PerfEntityMetric : PerfEntityMetricBase
    {
        public PerfSampleInfo[] sampleInfo;
        public PerfMetricSeries[] value;
    }
}
