/*
 * Reads a Windows node's uptime over WMI from the SystemUpTime counter of
 * Win32_PerfFormattedData_PerfOS_System, and declares itself usable on Windows XP or later. Only
 * the first returned row is read. A missing row or a null value yields a Failed result.
 */
using System;
using System.Management;
using ValteMex.Net.WMI;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.WMI
{
	public class NodeUptimePollerXP : NodePollerBase
	{
	    /// <summary>
	    /// Lets a subclass use another poller type with the same NodeUptimeResult result type.
	    /// </summary>
	    protected NodeUptimePollerXP(string pollerType) : base(pollerType, typeof(NodeUptimeResult).Name)
	    {
	    }


		public NodeUptimePollerXP() : base(PollerType, typeof(NodeUptimeResult).Name)
		{
		}


	    protected override PollerResultBase CreateResultInstance()
		{
			return new NodeUptimeResult();
		}


		protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
		{
            var result = (NodeUptimeResult)CreateResultInstance();


			// query
			var properties = new[]
								 {
									 "SystemUpTime"
								 };

			var query = WmiQueryBuilder.GetSelectQuery("Win32_PerfFormattedData_PerfOS_System", properties);
			var request = CreateWmiRequest(query);

			using (var cn = Manager.OpenConnection(request))
			{
				using (var reader = Manager.Query(request, cn))
				{
					if (reader.Read() && reader["SystemUpTime"] != null)
					{
					    result.TimeStamp = DateTime.UtcNow;
                        // SystemUpTime is read as a ulong, and SysUptime64bit is set to true
                        // alongside it.
                        result.SysUptime = WmiReaderHelper.ReadValue<ulong>(reader, "SystemUpTime");
                        result.SysUptime64bit = true;

						result.Outcome = ResultState.Success;

						return result;
					}
					log.DebugFormat("NodeUptimePollerBase.DoPoll() Ignoring null results.");
				}
			}

            result.Outcome = ResultState.Failed;

		    return result;
		}


		protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
            var settings = inventorySettings.ValidateInventorySettings<WmiInventorySettings>();
		    // Support depends only on the version passed in the inventory settings: an XP-or-later
		    // version gives IsSupported true. The outcome is Success either way.
		    var result = OSVersionHelper.IsWindowsXPOrAbove(settings.WindowsVersion);

            return new InventoryPollerResult { IsSupported = result, Outcome = ResultState.Success, };
		}


		public static readonly string PollerType = "N.Uptime.WMI.XP";
	}
}
