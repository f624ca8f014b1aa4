/*
 * Carries the target's Windows version as data-contract-serializable inventory settings; the
 * parameterless constructor leaves WindowsVersion null.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "WmiInventorySettings")]
	public class WmiInventorySettings : InventorySettingsBase
	{
		[DataMember]
		public Version WindowsVersion { get; set; }

		public WmiInventorySettings() : this((Version) null)
		{
		}

		public WmiInventorySettings(Version version)
		{
			this.WindowsVersion = version;
		}
	}
}
