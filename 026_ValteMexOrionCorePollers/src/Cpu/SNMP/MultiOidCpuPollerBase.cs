/*
 * Polls per-core CPU load by walking an SNMP table whose root a subclass names, turning each row
 * into an entry of MultiCoreCpuLoadResult. Row indexes come from the OID suffixes. By default the
 * keys are renumbered 0, 1, 2 in walk order. If a subclass names an index table, that table can
 * remap them or keep the device's own indexes. DoPoll fails with error 4000 only when the walk
 * returns no rows. DoInventory can first check a SysObjectID prefix, then asks for the next OID
 * after the table root and counts a result inside the subtree as support. SNMP error 31002 counts
 * as not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public abstract class MultiOidCpuPollerBase : CpuPollerBase
	{
		private string pollerType;
		public abstract string RootCpuLoadOID { get; }

		protected MultiOidCpuPollerBase(string pollerType)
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

		/// <summary>
		/// Null by default. A subclass that returns a prefix limits inventory to devices whose
		/// SysObjectID starts with it.
		/// </summary>
		public virtual string SysObjectID { get { return null; } }
		/// <summary>
		/// Null by default, which leaves keys numbered in walk order. A subclass can name a table
		/// whose values remap the CPU row indexes.
		/// </summary>
		public virtual string CpuIndexOID { get { return null; } }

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

		protected virtual int ComputeCpuLoadFromOid(COID oid)
		{
			return (int)oid.NumberValue;
		}

		protected override PollerResultBase DoPoll()
		{
			var retVal = new MultiCoreCpuLoadResult { Outcome = ResultState.Failed };
			var rootCpuOid = SnmpHelper.CorrectMissingDotInOID(RootCpuLoadOID);
			var indexOid = CpuIndexOID;
			base.LogPoll(rootCpuOid);
			//fetch returned all values, let's reorder them based on key and extract desired values
			var cpuPerIndex = GetSubTree(rootCpuOid).OrderBy(o => o.OID).ToDictionary(SnmpHelper.GetIndexFromOid, ComputeCpuLoadFromOid);

			Dictionary<int, int> indexConfusion = null;
			bool useIndexFromOid = false;

			if (!string.IsNullOrEmpty(indexOid))
			{
				base.LogPoll(indexOid);
				try
				{
					// While the map is built, any value above 32767 switches the keys to the CPU
					// rows' own indexes instead of the mapped values.
					indexConfusion = GetSubTree(SnmpHelper.CorrectMissingDotInOID(indexOid)).ToDictionary(SnmpHelper.GetIndexFromOid, coid =>
					{
						if (!useIndexFromOid && (coid.NumberValue > 32767))
							useIndexFromOid = true;
						return (int)coid.NumberValue;
					});
				}
				catch (SnmpResponseException exc)
				{
					// A failed index walk leaves the map null, so polling goes on with sequential
					// keys.
					log.Warn(string.Format("SNMP exception during polling {0}...", indexOid), exc);
				}
			}
			//validate index confusion collection ==> check if it doesn't contain duplicated values (group by value and found one with more items)
			//possible reason is that SNMP values for index and cpu are not in sync
			var applyConverter = indexConfusion != null && indexConfusion.Count > 0 && indexConfusion.GroupBy(x => x.Value).Where(x => x.Count() > 1).Any() == false
				&& (useIndexFromOid || cpuPerIndex.Keys.All(k => indexConfusion.ContainsKey(k)));

			//needs reindexing as some indexes miss rows
			int reindex = -1;
			// With the converter, CPU rows 3 and 7 and a map of {3:1, 7:2} give keys 1 and 2, or 3
			// and 7 when useIndexFromOid is set. Without it, reindex starts at -1, so the keys are
			// 0 and 1.
			foreach (var item in cpuPerIndex)
			{
				if (applyConverter)
					reindex = (useIndexFromOid) ? item.Key : indexConfusion[item.Key];
				else
					reindex++;

				retVal.CpuLoadPerIndex[reindex] = item.Value;
			}
			// Failure here only means the CPU walk returned no rows.
			if (retVal.CpuLoadPerIndex.Count > 0)
				retVal.Outcome = ResultState.Success;
			else
				retVal.Error = new ResultError(4000, "No OIDs was collected from device");

			return retVal;
		}

		protected override InventoryPollerResult DoInventory()
		{
			try
			{
				// This applies only when a subclass sets SysObjectID. The device value is
				// normalised before the prefix test, which ignores case.
				if (!string.IsNullOrEmpty(SysObjectID) && !SnmpHelper.CorrectMissingDotInOID(InventorySettings.SysObjectID).StartsWith(SysObjectID, StringComparison.OrdinalIgnoreCase))
					return InventoryPollerResult.NotSupportedResult;

				PollerSettings = new Settings.CpuPollerSetting();

				var oidToCheck = RootCpuLoadOID;
				// The trailing dot keeps the prefix test inside the subtree: a root ending in .1.2
				// becomes .1.2., so a next OID under .1.20 does not count.
				if (!oidToCheck.EndsWith("."))
					oidToCheck = oidToCheck + ".";

				var list = GetNextOids(new List<string> { oidToCheck });

				if ((list.Count == 1) && list[0].OID.StartsWith(oidToCheck, StringComparison.OrdinalIgnoreCase))
					return InventoryPollerResult.SupportedResult;

				return InventoryPollerResult.NotSupportedResult;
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
