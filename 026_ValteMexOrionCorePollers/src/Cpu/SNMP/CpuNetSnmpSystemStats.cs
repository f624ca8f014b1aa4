/*
 * Fetches seven raw CPU counters in a single SNMP get and copies them, as doubles, into a
 * RawCountersCpuResult instead of computing a percentage. Each counter is matched to its field
 * only by its position in the request list.
 */
using System.Collections.Generic;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuNetSnmpSystemStats : CpuPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.NetSnmpSystemStats";

		protected override PollerResultBase CreateResultInstance()
		{
			return new RawCountersCpuResult();
		}
		
		/// <summary>
		/// Built once and shared by every instance, since the poller type and result type are
		/// constants.
		/// </summary>
		private static PollerDescription _description = new PollerDescription
		{
			PollerType = PollerType,
			ResultType = typeof(RawCountersCpuResult).Name
		};

		public override PollerDescription Description
		{
			get { return _description; }
		}

		protected override PollerResultBase DoPoll()
		{
			LogPoll();
			var result = new RawCountersCpuResult();


			// The order of OIDs is important
			var oids = GetOids(new List<string>
				{
					"1.3.6.1.4.1.2021.11.53.0",
					"1.3.6.1.4.1.2021.11.56.0",
					"1.3.6.1.4.1.2021.11.50.0",
					"1.3.6.1.4.1.2021.11.55.0",
					"1.3.6.1.4.1.2021.11.52.0",
					"1.3.6.1.4.1.2021.11.54.0",
					"1.3.6.1.4.1.2021.11.51.0"
				});
			// Each index follows the request list order, so reordering the list without changing
			// these assignments would put counters into the wrong fields.
			result.CpuRawIdle = (double)oids[0].NumberValue; 
			result.CpuRawInterupt = (double)oids[1].NumberValue; 
			result.CpuRawUser = (double)oids[2].NumberValue;
			result.CpuRawKernel = (double)oids[3].NumberValue;
			result.CpuRawSystem = (double)oids[4].NumberValue;
			result.CpuRawWait = (double)oids[5].NumberValue;
			result.CpuRawNice = (double)oids[6].NumberValue;
			result.Outcome = ResultState.Success;
			return result;
		}
	}
}
