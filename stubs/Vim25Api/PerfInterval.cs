// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a historical performance interval

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PerfInterval
    {
        public int key;
        public int samplingPeriod;
        public string name;
        public int length;
        public int level;
        public bool levelSpecified;
        public bool enabled;
    }
}
