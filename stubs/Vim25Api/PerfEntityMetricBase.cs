// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the performance values of one entity

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    [XmlInclude(typeof(PerfEntityMetric))]
    public class PerfEntityMetricBase
    {
        public ManagedObjectReference entity;
    }
}
