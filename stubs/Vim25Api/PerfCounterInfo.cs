// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a performance counter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PerfCounterInfo
    {
        public int key;
        public ElementDescription nameInfo;
        public ElementDescription groupInfo;
        public ElementDescription unitInfo;
        public PerfSummaryType rollupType;
        public int level;
        public bool levelSpecified;
    }
}
