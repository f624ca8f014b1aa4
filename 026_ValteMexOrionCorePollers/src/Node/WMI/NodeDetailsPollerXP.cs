/*
 * XP WMI node-details poller. It reads the same operating system and computer system fields as the
 * generic poller, with SysName from CSName. Like the Vista poller, it also reads the domain's
 * ClientSiteName into Location. Inventory reports support for XP and later.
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

	public class NodeDetailsPollerXP : NodeDetailsPollerBase
	{
		public static readonly string PollerType = "N.Details.WMI.XP";

		public NodeDetailsPollerXP() : base(PollerType)
		{
		}

		/// <summary>
		/// The action order matters: BuildType reads result.Version, which the Version action sets
		/// from the same row. For example, "5.1.2600" with "Uniprocessor Free" gives "5.1 (Build
		/// 2600 Uniprocessor Free)".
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
		/// Location stays unset if no Win32_NTDomain row matches the domain filter or if the row's
		/// ClientSiteName is null.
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
		/// Domain set here becomes the escaped DnsForestName condition for the second pass.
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

		protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
		{
			WmiInventorySettings targetInventorySettings = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);
			// IsSupported depends only on the reported Windows version; Outcome is Success either
			// way.
			bool isSupported = OSVersionHelper.IsWindowsXPOrAbove(targetInventorySettings.WindowsVersion);
			return new InventoryPollerResult {IsSupported = isSupported, Outcome = ResultState.Success};
		}
	}
}
