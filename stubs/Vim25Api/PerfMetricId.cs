// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a counter and instance of a performance query

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PerfMetricId
    {
        public int counterId;
        public string instance;
    }
}
