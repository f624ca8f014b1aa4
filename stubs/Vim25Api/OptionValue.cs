// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): one advanced setting

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class OptionValue
    {
        public string key;
        public object value;
    }
}
