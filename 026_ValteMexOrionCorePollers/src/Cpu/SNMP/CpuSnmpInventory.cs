/*
 * Works out which CPU pollers a device supports by passing a list of candidate pollers to
 * DetectSupportedPollers from the base class. DoInventory first validates the incoming settings as
 * SnmpInventorySettings and stores them on the public property. It then rejects settings whose
 * SysObjectID is null or empty with an ArgumentException before any poller is tried. The
 * candidates cover table-walking pollers, raw-counter and idle pollers, single-OID vendor pollers
 * and H3C pollers.
 */
using System;
using System.Collections.Generic;
using ValteMex.Logging;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuSnmpInventory : SnmpInventoryBase
	{
		public SnmpInventorySettings InventorySettings { get; set; }

		public CpuSnmpInventory() {}
		protected override InventoryResultBase CreateResultInstance()
		{
			return new InventoryPollersResult();
		}

		protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
			// The settings are stored on the property before detection runs, so callers can read
			// the validated value afterwards.
			InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);
			if (string.IsNullOrEmpty(InventorySettings.SysObjectID))
				throw new ArgumentException("Missing SysObjectID in inventorySettings", "inventorySettings");

			return DetectSupportedPollers(DetectPollers, InventorySettings, false);
		}

		#region Pollers list for auto-detection
		/// <summary>
		/// Each inventory object creates its own fresh poller instances. The table-walking and
		/// counter pollers are listed before the single-OID vendor pollers, and the H3C and Cadant
		/// pollers come last.
		/// </summary>
		internal List<CpuPollerBase> DetectPollers = new List<CpuPollerBase>
		{
			//f5 bigip poller
			new CpuF5BigIpSystemHostMultiCpu(),

			new CpuF5BigIpSystemHost(),

			new CpuHrProcessorLoad(),

			//Cisco Multiple Oids poller
			new CpuCiscoGen3(),
			new CpuCiscoGen2(),
			new CpuCiscoGen1(),

			//Net snmp system stats used by many devices
			new CpuNetSnmpSystemStats(),

			//Net snmp Idle Percentage of CPU
			new CpuNetSnmpCpuIdle(),

			//Single oid vendor specific pollers
			new CpuCiscoExtreme(),
			new CpuCiscoFoundry(),
			new CpuCiscoNexus(),
			new CpuCiscoRapid(),
			new CpuCiscoRiverDelta(),
			new CpuJuniperSSGNetScreen(),
			new CpuJuniperJunOS(),
			new CpuJuniperERX(),
            new CpuHpColubrisUsageInfo(),
			new CpuApresiaAeos(),
			new CpuAlaxala6700s(),
			new CpuAlaxala6600s(),
			new CpuAlaxala6300s(),
			new CpuAlaxala3640s(),
			new CpuAlaxala3630s(),
			new CpuAlaxala2530s(),
			new CpuAlaxala2430s(),
			new CpuAlaxala1250s(),
			new CpuAlaxala1240s(),	
			new CpuHuaweiH3cSwitch(),
			new CpuHuaweiH3cRouter(),

			//H3C Poller
			new CpuH3CGen1(),
			new CpuH3CGen2(),

            new CpuCiscoCadant()
		};
		#endregion
	}
}
