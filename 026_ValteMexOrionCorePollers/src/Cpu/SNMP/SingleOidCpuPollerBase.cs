/*
 * Polls one scalar OID that a subclass names and reports it as the load of a single CPU under key
 * 0. DoPoll fetches the OID and passes it through ComputeCpuLoadFromOid, which subclasses can
 * override to convert the reading, then marks the result Success. An SNMP failure from GetOid is
 * not caught in DoPoll. DoInventory counts a successful get as support and SNMP error 31002 as not
 * supported.
 */
using System;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Pollers.Cpu.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public abstract class SingleOidCpuPollerBase : CpuPollerBase
	{
		public abstract string CpuLoadOID { get; }
		private string pollerType;

		protected SingleOidCpuPollerBase(string pollerType)
		{
			// A null or empty pollerType throws ArgumentNullException in both cases.
			if (string.IsNullOrEmpty(pollerType))
				throw new ArgumentNullException("pollerType");
			this.pollerType = pollerType;
		}

		protected override PollerResultBase CreateResultInstance()
		{
			return new MultiCoreCpuLoadResult();
		}


		public override PollerDescription Description
		{
			get
			{
				return new PollerDescription
				{
					PollerType = pollerType,
					ResultType = typeof(MultiCoreCpuLoadResult).Name
				};
			}
		}

		/// <summary>
		/// The raw number is truncated to int. CpuNetSnmpCpuIdle overrides this to invert an idle
		/// reading.
		/// </summary>
		protected virtual int ComputeCpuLoadFromOid(COID oid)
		{
			return (int)oid.NumberValue;
		}

		protected override PollerResultBase DoPoll()
		{
			base.LogPoll(CpuLoadOID);
			var retVal = new MultiCoreCpuLoadResult {Outcome = ResultState.Failed };
			var oid = GetOid(CpuLoadOID);
			int index = 0;
			retVal.CpuLoadPerIndex.Add(index, ComputeCpuLoadFromOid(oid));

			retVal.Outcome = ResultState.Success;
			return retVal;
		}

		protected override InventoryPollerResult DoInventory()
		{
			try
			{
				PollerSettings = new CpuPollerSetting();
				// Only whether the get succeeds matters here, and the value itself is not checked.
				var oid = GetOid(CpuLoadOID);

				return InventoryPollerResult.SupportedResult;
			}
			catch (SnmpResponseException exc)
			{
				// 31002 No OIDs received
				if (exc.ErrorNumber == 31002u)
					return InventoryPollerResult.NotSupportedResult;
				// Any other SNMP error propagates to the caller.
				throw;
			}
		}
	}
}
