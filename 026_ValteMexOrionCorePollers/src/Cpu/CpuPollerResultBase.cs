/*
 * Declares an empty data-contract base for CPU poller results. Its KnownType attributes name the
 * five result subclasses, so a DataContract serializer can read or write any of them through a
 * member typed as this base.
 */
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Cpu
{
	[System.Serializable]
	[System.Runtime.Serialization.DataContract(Name = "CpuPollerResultBase", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[System.Runtime.Serialization.KnownType(typeof(MultiCoreCpuLoadResult))]
    [System.Runtime.Serialization.KnownType(typeof(RawCountersCpuResult))]
    [System.Runtime.Serialization.KnownType(typeof(F5HostCountersCpuResult))]
    [System.Runtime.Serialization.KnownType(typeof(F5TmmCountersCpuResult))]
    [System.Runtime.Serialization.KnownType(typeof(MultiCpuWinRawCountersResult))]
	public class CpuPollerResultBase : PollerResultBase
	{
	}
}
