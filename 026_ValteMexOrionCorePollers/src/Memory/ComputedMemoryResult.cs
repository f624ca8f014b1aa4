/*
 * Adds one serialized double, MemoryUtilization, to the basic memory result. The parameterless
 * constructor leaves it at zero.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Memory
{
    [DataContract(Name = "ComputedMemoryResult", Namespace = ValteMex.Orion.Pollers.Framework.PollerSettingsBase.XmlNamespace)]
    [Serializable]
    public class ComputedMemoryResult : BasicMemoryResult
    {
        public ComputedMemoryResult()
        {
        }

        [DataMember]
        public double MemoryUtilization { get; set; }
    }
}
