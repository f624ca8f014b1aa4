/*
 * Holds three unsigned 64-bit cycle counters (total, idle and sleep) as serializable data members,
 * all starting at zero. ToString appends them to the base result's text as labelled
 * comma-separated fields.
 */
using System;

namespace ValteMex.Orion.Core.Pollers.Cpu
{
	[Serializable]
	[System.Runtime.Serialization.DataContract(Name = "F5TmmCountersCpuResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class F5TmmCountersCpuResult : CpuPollerResultBase
	{
		[System.Runtime.Serialization.DataMember]
		public ulong TmTotalCycles { get; set; }
		[System.Runtime.Serialization.DataMember]
		public ulong TmIdleCycles { get; set; }
		[System.Runtime.Serialization.DataMember]
		public ulong TmSleepCycles { get; set; }

		public F5TmmCountersCpuResult()
		{
			TmTotalCycles = 0;
			TmIdleCycles = 0;
			TmSleepCycles = 0;
		}

		public override string ToString()
		{
			// For example total 100, idle 40 and sleep 10 give
			// "<base>,TmTotalCycles:100,TmIdleCycles:40,TmSleepCycles:10".
			return string.Format("{0},TmTotalCycles:{1},TmIdleCycles:{2},TmSleepCycles:{3}", base.ToString(), TmTotalCycles, TmIdleCycles, TmSleepCycles);
		}
	}
}
