/*
 * Vista WMI node-details poller. It takes SysName from the computer system's DNSHostname instead
 * of the operating system's CSName. It reads the domain's ClientSiteName into Location and reports
 * support for Vista and later.
 */
namespace ValteMex.Orion.Core.Pollers.Node.WMI
{
	using ValteMex.Net.WMI;
	using ValteMex.Orion.Common;
	using ValteMex.Orion.Core.Pollers.Node.Results;
	using ValteMex.Orion.Pollers.Framework;
	using System;
	using System.Collections.Generic;
	using System.Data;

	public class NodeDetailsPollerVista : NodeDetailsPollerBase
	{
		public static readonly string PollerType = "N.Details.WMI.Vista";

		public NodeDetailsPollerVista() : base(PollerType)
		{
		}

		/// <summary>
		/// CSName is not selected here, because SysName comes from DNSHostname in the computer
		/// system mapping. BuildType formats OSVersion from the Version parsed just before it.
		/// </summary>
		protected override Dictionary<string, Action<WinNodeDetailsResult, IDataReader>> DictActAddOperatingSystem()
		{
			return new Dictionary<string, Action<WinNodeDetailsResult, IDataReader>>
			{ 
				{ 
					"Manufacturer",
					(result, reader) => result.Vendor = reader.ReadValue<string>("Manufacturer")
				},
				{ 
					"Caption",
					(result, reader) => result.MachineType = reader.ReadValue<string>("Caption")
				},
				{ 
					"Version",
					(result, reader) => result.Version = new Version(reader.ReadValue<string>("Version"))
				},
				{ 
					"BuildType",
					(result, reader) => result.OSVersion = string.Format("{0}.{1} (Build {2} {3})", result.Version.Major, result.Version.Minor, result.Version.Build, reader.ReadValue<string>("BuildType"))
				}
			};
		}

		/// <summary>
		/// Runs in the second pass, filtered by DnsForestName equal to the Domain from the first
		/// pass; if several domain rows match, the last one read sets Location.
		/// </summary>
		protected override Dictionary<string, Action<WinNodeDetailsResult, IDataReader>> DictActAddNtDomain()
		{
			return new Dictionary<string, Action<WinNodeDetailsResult, IDataReader>>
			{ 
				{ 
					"ClientSiteName",
					(result, reader) => result.Location = reader.ReadValue<string>("ClientSiteName")
				}
			};
		}

		/// <summary>
		/// Description appends to the processor text with the OSVersion from the operating system
		/// mapping. Domain feeds the Win32_NTDomain filter.
		/// </summary>
		protected override Dictionary<string, Action<WinNodeDetailsResult, IDataReader>> DictActAddComputerSystem()
		{
			return new Dictionary<string, Action<WinNodeDetailsResult, IDataReader>>
			{ 
				{ 
					"Description",
					(result, reader) =>
					{
						result.Description +=
							" " + reader.ReadValue<string>("Description") + " - Software: Windows Version " + result.OSVersion;
					}
				},
				{ 
					"DNSHostname",
					(result, reader) => result.SysName = reader.ReadValue<string>("DNSHostname")
				},
				{ 
					"Domain",
					(result, reader) => result.Domain = reader.ReadValue<string>("Domain")
				}
			};
		}

		protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
			WmiInventorySettings targetInventorySettings = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);
			// Nodes older than Vista get IsSupported false, yet Outcome is still Success.
			bool isSupported = OSVersionHelper.IsWindowsVistaOrAbove(targetInventorySettings.WindowsVersion);
			return new InventoryPollerResult {IsSupported = isSupported, Outcome = ResultState.Success};
		}
	}
}
