/*
 * Carries a device's SysObjectID as data-contract-serializable inventory settings; the
 * parameterless constructor sets it to an empty string rather than null.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "SnmpInventorySettings")]
	public class SnmpInventorySettings : InventorySettingsBase
	{
		[DataMember]
		public string SysObjectID { get; set; }

		public SnmpInventorySettings() : this(string.Empty)
		{
		}

		public SnmpInventorySettings(string sysObjectID)
		{
			this.SysObjectID = sysObjectID;
		}
	}
}
