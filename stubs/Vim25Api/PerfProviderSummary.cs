// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the performance capabilities of an entity

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PerfProviderSummary
    {
        public ManagedObjectReference entity;
        public bool currentSupported;
        public bool summarySupported;
        public int refreshRate;
        public bool refreshRateSpecified;
    }
}
