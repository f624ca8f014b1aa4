/*
 * Reads a Windows node's last boot time and current local time over WMI from
 * Win32_OperatingSystem, and declares itself usable on Windows 2000 or later. DoPoll opens a
 * connection through Manager and reads only the first row. It returns Success only when both
 * values are present; otherwise the result is Failed.
 */
using System;
using System.Management;
using ValteMex.Net.WMI;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.WMI
{
	public class NodeUptimePollerGeneric : NodePollerBase
	{
		/// <summary>
		/// Lets a derived poller register under its own poller type while keeping the
		/// WinNodeUptimeResult result type.
		/// </summary>
		protected NodeUptimePollerGeneric(string pollerType) : base(pollerType, typeof(WinNodeUptimeResult).Name)
		{
		}


		public NodeUptimePollerGeneric() : base(PollerType, typeof(WinNodeUptimeResult).Name)
		{
		}


		protected override PollerResultBase CreateResultInstance()
		{
			return new WinNodeUptimeResult();
		}


		protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
		{
		    if (log.IsDebugEnabled)
			{
			    log.DebugFormat("Job for {0} starting.", Settings.TargetIP);
			}

			var result = (WinNodeUptimeResult) CreateResultInstance();


			var properties = new[]
								 {
									 "LastBootUpTime", 
                                     "LocalDateTime"
								 };

			var query = WmiQueryBuilder.GetSelectQuery("Win32_OperatingSystem", properties);
			var request = CreateWmiRequest(query);

			// The using blocks dispose the reader and the connection on the early Success return
			// as well as on the fall-through path.
			using (var cn = Manager.OpenConnection(request))
			{
				using (var reader = Manager.Query(request, cn))
				{
					if (reader.Read() && reader[properties[0]] != null && reader[properties[1]] != null)
					{
                        result.LastBoot = WmiReaderHelper.ReadValue<DateTime>(reader, properties[0]);
                        result.LocalTime = WmiReaderHelper.ReadValue<DateTime>(reader, properties[1]);
					    // Timestamp is the UTC time at which the poller read the values, kept
					    // separate from the node's own LocalTime.
					    result.Timestamp = DateTime.UtcNow;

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
            // The Windows version comes from the WmiInventorySettings, so nothing is queried on
            // the node.
            var result = OSVersionHelper.IsWindows2000OrAbove(settings.WindowsVersion);

            return new InventoryPollerResult { IsSupported = result, Outcome = ResultState.Success, };
		}


		public static readonly string PollerType = "N.Uptime.WMI.Generic";
	}
}
