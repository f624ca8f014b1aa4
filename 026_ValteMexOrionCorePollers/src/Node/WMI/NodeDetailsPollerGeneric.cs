/*
 * Generic WMI node-details poller. It takes SysName from the operating system's CSName and returns
 * no domain mapping, so Location is never read. Inventory reports support for Windows 2000 and
 * later.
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

	public class NodeDetailsPollerGeneric : NodeDetailsPollerBase
	{
		public static readonly string PollerType = "N.Details.WMI.Generic";

		public NodeDetailsPollerGeneric() : base(PollerType)
		{
		}

		/// <summary>
		/// Version runs before BuildType builds OSVersion from it; for example, Version "6.1.7601"
		/// and BuildType "Multiprocessor Free" give "6.1 (Build 7601 Multiprocessor Free)". A
		/// Version string that System.Version cannot parse throws, and DoPoll's general catch then
		/// marks the result Failed.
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
					"CSName",
					(result, reader) => result.SysName = reader.ReadValue<string>("CSName")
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
		/// Description is appended to the processor's "Hardware: ..." text and uses the OSVersion
		/// set in the same first pass. Domain becomes the filter for the second pass.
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
					"Domain",
					(result, reader) => result.Domain = reader.ReadValue<string>("Domain")
				}
			};
		}

		/// <summary>
		/// Null tells Query to skip Win32_NTDomain for this poller.
		/// </summary>
		protected override Dictionary<string, Action<WinNodeDetailsResult, IDataReader>> DictActAddNtDomain()
		{
			return null;
		}

		protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
			WmiInventorySettings targetInventorySettings = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);
			// IsSupported depends only on the reported Windows version; Outcome is Success either
			// way.
			bool isSupported = OSVersionHelper.IsWindows2000OrAbove(targetInventorySettings.WindowsVersion);
			return new InventoryPollerResult {IsSupported = isSupported, Outcome = ResultState.Success};
		}
	}
}
