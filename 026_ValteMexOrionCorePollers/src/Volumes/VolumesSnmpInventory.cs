/*
 * Discovers storage volumes on an SNMP device by walking the index column of the volumes table,
 * then fetching each volume's type and description by its index. DoInventory wraps the walk in a
 * result: SNMP error 31002 becomes an empty but successful inventory, and other SNMP errors are
 * rethrown. DiscoveredElements is reset at the start and grows by one for each volume added, and
 * it is exposed through IInventoryProgress.
 */
using System;
using System.Collections.Generic;
using ValteMex.Common.Snmp;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Volumes
{
	public class VolumesSnmpInventory : SnmpInventoryBase, IInventoryProgress
	{
		public int DiscoveredElements { get; private set; }

		protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
			DiscoveredElements = 0;

			var result = new VolumesSnmpInventoryResult();

			try
			{
				result.Volumes = this.IterateVolumesTable();
				result.Outcome = ResultState.Success;
			}
			catch (SnmpResponseException ex)
			{
				// Only this error number is turned into an empty successful list; any other
				// SnmpResponseException propagates to the caller.
				if (ex.ErrorNumber == 31002u)
				{
					result.Volumes = new List<DiscoveredVolume>();
					result.Outcome = ResultState.Success;
				}
				else
				{
					throw;
				}
			}

			return result;
		}

		protected override InventoryResultBase CreateResultInstance()
		{
			return new VolumesSnmpInventoryResult();
		}

		protected List<DiscoveredVolume> IterateVolumesTable()
		{
			log.Debug("Volumes iteraion started");

			var volumes = new List<DiscoveredVolume>();
			List<COID> vIndexes = null;
			SnmpResponseException firstException = null;
			try
			{
				log.Debug("Sending request to get volume indexes from SNMP volumes table");
				//volIndex
				vIndexes = GetSubTree("1.3.6.1.2.1.25.2.3.1.1."); //Get all indexes from volumes table
			}
			catch (SnmpSubTreeResponseException ex)
			{
				// A partial walk is kept. The indexes received before the failure are still
				// polled, and the exception is held back in case nothing at all is found.
				vIndexes = ex.PartialResult;
				firstException = ex;
			}
			// With no indexes, a held walk error is rethrown; otherwise an empty list is returned.
			if (vIndexes == null || vIndexes.Count == 0)
			{
				if (firstException != null)
				{
					throw firstException;
				}
				DiscoveredElements = 0;
				return volumes;
			}

			log.Debug("Sending request to get volume details from SNMP volumes table");

			int volIndex = 0;
			foreach (var COId in vIndexes)
			{
				try
				{
					volIndex = Convert.ToInt32(COId.NumberValue);
					// Negative indexes are skipped with no request sent and no count added.
					if (volIndex < 0)
					{
						continue;
					}
					string s = volIndex.ToString();
					// For index 3 this requests the column OIDs ending in .2.3 and .3.3. The code
					// then reads results[0] as the type and results[1] as the description, so it
					// depends on GetOids returning values in request order.
					var results = GetOids(new List<string>()
					{
						"1.3.6.1.2.1.25.2.3.1.2." + s,
						"1.3.6.1.2.1.25.2.3.1.3." + s
					});

					volumes.Add(new DiscoveredVolume()
					{
						DiscoveredNodeID = 0,
						VolumeIndex = volIndex,
						VolumeType = DecodeVolumeType(results[0].Value),
						VolumeDescription = results[1].Value
					});

					DiscoveredElements++;
				}
				catch (SnmpResponseException ex)
				{
					if (log.IsWarnEnabled)
						log.WarnFormat("Unable to get volume information. VolumeIndex = {0}, ErrorCode = {1}", volIndex, ex.ErrorNumber);
					// A failing volume is logged and skipped, and the stored exception is replaced
					// by the latest failure. That exception is thrown at the end only if no volume
					// was collected.
					firstException = ex;
				}
			}

			log.DebugFormat("Loaded information about {0} volumes", volumes.Count);

			if (firstException != null && volumes.Count == 0)
			{
				throw firstException;
			}
			return volumes;
		}

		/// <summary>
		/// Maps a storage type OID to VolumeType; for example, 1.3.6.1.2.1.25.2.1.4 gives
		/// FixedDisk, and any other string, including null, gives Unknown.
		/// </summary>
		private VolumeType DecodeVolumeType(string oid)
		{
			switch (oid)
			{
				case "1.3.6.1.2.1.25.2.1.1":
					return VolumeType.Other;
				case "1.3.6.1.2.1.25.2.1.2":
					return VolumeType.RAM;
				case "1.3.6.1.2.1.25.2.1.3":
					return VolumeType.VirtualMemory;
				case "1.3.6.1.2.1.25.2.1.4":
					return VolumeType.FixedDisk;
				case "1.3.6.1.2.1.25.2.1.5":
					return VolumeType.RemovableDisk;
				case "1.3.6.1.2.1.25.2.1.6":
					return VolumeType.FloppyDisk;
				case "1.3.6.1.2.1.25.2.1.7":
					return VolumeType.CompactDisk;
				case "1.3.6.1.2.1.25.2.1.8":
					return VolumeType.RamDisk;
				case "1.3.6.1.2.1.25.2.1.9":
					return VolumeType.FlashMemory;
				case "1.3.6.1.2.1.25.2.1.10":
					return VolumeType.NetworkDisk;
				default:
					return VolumeType.Unknown;
			}
		}
	}
}
