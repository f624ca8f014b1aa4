// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the time of one performance sample

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PerfSampleInfo
    {
        public System.DateTime timestamp;
        public int interval;
    }
}
