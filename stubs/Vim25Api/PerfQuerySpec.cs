// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a performance query

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PerfQuerySpec
    {
        public ManagedObjectReference entity;
        public System.DateTime startTime;
        public bool startTimeSpecified;
        public System.DateTime endTime;
        public bool endTimeSpecified;
        public int maxSample;
        public bool maxSampleSpecified;
        public PerfMetricId[] metricId;
        public int intervalId;
        public bool intervalIdSpecified;
        public string format;
    }
}
