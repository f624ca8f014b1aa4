/*
 * Holds seven unsigned 64-bit host CPU counters (user, nice, system, idle, irq, softirq and
 * iowait) as serializable data members. The constructor starts each at zero, and ToString appends
 * them after the base result's text.
 */
using System;

namespace ValteMex.Orion.Core.Pollers.Cpu
{
	[Serializable]
	[System.Runtime.Serialization.DataContract(Name = "F5HostCountersCpuResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class F5HostCountersCpuResult : CpuPollerResultBase
	{
		[System.Runtime.Serialization.DataMember]
		public ulong SysGlobalHostCpuUser { get; set; }
		[System.Runtime.Serialization.DataMember]
		public ulong SysGlobalHostCpuNice { get; set; }
		[System.Runtime.Serialization.DataMember]
		public ulong SysGlobalHostCpuSystem { get; set; }
		[System.Runtime.Serialization.DataMember]
		public ulong SysGlobalHostCpuIdle { get; set; }
		[System.Runtime.Serialization.DataMember]
		public ulong SysGlobalHostCpuIrq { get; set; }
		[System.Runtime.Serialization.DataMember]
		public ulong SysGlobalHostCpuSoftirq { get; set; }
		[System.Runtime.Serialization.DataMember]
		public ulong SysGlobalHostCpuIowait { get; set; }

		/// <summary>
		/// Zeroing here only restates the ulong default. A DataContract deserializer does not run
		/// this constructor, so deserialized values come only from the stream.
		/// </summary>
		public F5HostCountersCpuResult()
		{
			SysGlobalHostCpuUser = 0;
			SysGlobalHostCpuNice = 0;
			SysGlobalHostCpuSystem = 0;
			SysGlobalHostCpuIdle = 0;
			SysGlobalHostCpuIrq = 0;
			SysGlobalHostCpuSoftirq = 0;
			SysGlobalHostCpuIowait = 0;
		}

		public override string ToString()
		{
			// The base text comes first, followed by labelled counters; for example user 5 and
			// idle 90 give "<base>,User:5,Nice:0,System:0,Idle:90,Irq:0,Softirq:0,Iowait:0".
			return string.Format("{0},User:{1},Nice:{2},System:{3},Idle:{4},Irq:{5},Softirq:{6},Iowait:{7}", base.ToString(), SysGlobalHostCpuUser, SysGlobalHostCpuNice, SysGlobalHostCpuSystem, SysGlobalHostCpuIdle, SysGlobalHostCpuIrq, SysGlobalHostCpuSoftirq, SysGlobalHostCpuIowait);
		}
	}
}
