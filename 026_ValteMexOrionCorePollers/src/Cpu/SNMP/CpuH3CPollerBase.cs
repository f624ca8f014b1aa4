/*
 * Polls per-module CPU load from a CPU-load subtree that a subclass supplies. It keeps only rows
 * whose index also appears in the entity physical class table with a class of 9 or 12. Polling
 * walks the class subtree first and then the CPU-load subtree, and it fails with error 4000 when
 * either gives nothing to use. Inventory needs a class 9 or 12 row, then asks for the next OID
 * after the CPU-load root and counts a single result under that root as support. SNMP error 31002
 * during inventory means not supported, and other SNMP errors propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public abstract class CpuH3CPollerBase : CpuPollerBase
	{
		public string OidCpuLoad { get; private set; }
		private string pollerType;

		protected override PollerResultBase CreateResultInstance()
		{
			return new MultiCoreCpuLoadResult();
		}

		protected CpuH3CPollerBase(string oidCpuLoad, string pollerType)
		{
			this.pollerType = pollerType;
			// The OID is normalised once here, so DoPoll and DoInventory both use the corrected
			// form.
			OidCpuLoad = SnmpHelper.CorrectMissingDotInOID(oidCpuLoad);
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

		protected override PollerResultBase DoPoll()
		{
			var retVal = new MultiCoreCpuLoadResult { Outcome = ResultState.Success };

			const string oidEntPhysicalSubtree = "1.3.6.1.2.1.47.1.1.1.1.5.";
			var listEntPhysicalClass = GetSubTree(oidEntPhysicalSubtree);

			// Keeps the table indexes of rows whose class value is 9 or 12, and CPU-load rows must
			// match these indexes later.
			var filteredEntPhysicalClass = listEntPhysicalClass.Where(n => n.NumberValue == 9 || n.NumberValue == 12).Select(SnmpHelper.GetIndexFromOid).ToList();

			if (filteredEntPhysicalClass.Count == 0)
			{
				retVal.Outcome = ResultState.Failed;
				retVal.Error = new ResultError(4000, "No modules with class 9 or 12 were found");
				return retVal;
			}
			
			var listCpuLoad = GetSubTree(OidCpuLoad);
			if (listCpuLoad.Count == 0)
			{
				retVal.Outcome = ResultState.Failed;
				retVal.Error = new ResultError(4000, "Missing CPU load information detected");
				return retVal;
			}

			// counter numbers accepted rows from 0 with no gaps. With CPU rows at indexes 5, 7 and
			// 9 where only 5 and 9 pass, the result keys are 0 and 1, not the device indexes.
			int counter = 0;
			for (int i = 0; i < listCpuLoad.Count; i++)
			{
				// Rows with a load of 0 or less are dropped, along with rows whose index is not in
				// the filtered set.
				if (listCpuLoad[i].NumberValue > 0 && filteredEntPhysicalClass.Contains(SnmpHelper.GetIndexFromOid(listCpuLoad[i])))
				{
					retVal.CpuLoadPerIndex.Add(counter, (int)listCpuLoad[i].NumberValue);
					counter++;	
				}
			}
		
			// Reaching here counts as Success even when no CPU row passed the filter, which leaves
			// CpuLoadPerIndex empty.
			return retVal;
		}

		protected override InventoryPollerResult DoInventory()
		{
			try
			{
				const string oidEntPhysicalSubtree = "1.3.6.1.2.1.47.1.1.1.1.5.";
				var listEntPhysicalClass = GetSubTree(oidEntPhysicalSubtree);

				if (listEntPhysicalClass.Any(n => n.NumberValue == 9 || n.NumberValue == 12))
				{
					// The variable is reused for the GetNext response, and one returned OID that
					// starts with the CPU-load root shows the table has at least one row.
					listEntPhysicalClass = GetNextOids(new List<string> { OidCpuLoad });
					if ((listEntPhysicalClass.Count == 1) && listEntPhysicalClass[0].OID.StartsWith(OidCpuLoad, StringComparison.OrdinalIgnoreCase))
						return InventoryPollerResult.SupportedResult;
				}

				return InventoryPollerResult.NotSupportedResult;
			}
			catch (SnmpResponseException exc)
			{
				// 31002 No OIDs received
				if (exc.ErrorNumber == 31002u)
					return InventoryPollerResult.NotSupportedResult;

				throw;
			}
		}
	}
}
