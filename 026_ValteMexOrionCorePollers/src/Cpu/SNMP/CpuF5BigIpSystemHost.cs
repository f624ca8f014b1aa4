using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	/// <summary>
	/// Raw host CPU counters of F5-BIGIP-SYSTEM-MIB (sysGlobalHostCpu*); turning them into load is
	/// left to the consumer of F5HostCountersCpuResult.
	/// </summary>
	public class CpuF5BigIpSystemHost : CpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.F5BigIpSystemHost";

		protected override PollerResultBase CreateResultInstance()
		{
			return new F5HostCountersCpuResult();
		}

		public override PollerDescription Description
		{
			get
			{
				return new PollerDescription
				{
					PollerType = PollerType,
					ResultType = typeof(F5HostCountersCpuResult).Name
				};
			}
		}

		protected override PollerResultBase DoPoll()
		{
			LogPoll();
			// The order of OIDs is important
			var oids = GetOids(new List<string>
				{
					"1.3.6.1.4.1.3375.2.1.1.2.20.6.0", // sysGlobalHostCpuUser
					"1.3.6.1.4.1.3375.2.1.1.2.20.7.0", // sysGlobalHostCpuNice
					"1.3.6.1.4.1.3375.2.1.1.2.20.8.0", // sysGlobalHostCpuSystem
					"1.3.6.1.4.1.3375.2.1.1.2.20.9.0", // sysGlobalHostCpuIdle
					"1.3.6.1.4.1.3375.2.1.1.2.20.10.0", // sysGlobalHostCpuIrq
					"1.3.6.1.4.1.3375.2.1.1.2.20.11.0", // sysGlobalHostCpuSoftirq
					"1.3.6.1.4.1.3375.2.1.1.2.20.12.0" // sysGlobalHostCpuIowait
				});
			return new F5HostCountersCpuResult
			{
				SysGlobalHostCpuUser = (ulong)oids[0].NumberValue,
				SysGlobalHostCpuNice = (ulong)oids[1].NumberValue,
				SysGlobalHostCpuSystem = (ulong)oids[2].NumberValue,
				SysGlobalHostCpuIdle = (ulong)oids[3].NumberValue,
				SysGlobalHostCpuIrq = (ulong)oids[4].NumberValue,
				SysGlobalHostCpuSoftirq = (ulong)oids[5].NumberValue,
				SysGlobalHostCpuIowait = (ulong)oids[6].NumberValue,
				Outcome = ResultState.Success
			};
		}

		/// <summary>
		/// Only F5 devices are probed.
		/// </summary>
		protected override InventoryPollerResult DoInventory()
		{
			if (!InventorySettings.SysObjectID.StartsWith("1.3.6.1.4.1.3375.2."))
			{
				return InventoryPollerResult.NotSupportedResult;
			}
			return base.DoInventory();
		}
	}
}
