/*
 * Hyper-V inventory settings that add no members to the base inventory settings, only their own
 * Serializable attribute and data-contract name and namespace.
 */
using ValteMex.Orion.Pollers.Framework;
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Pollers.HyperV.Settings
{
    [Serializable]
	[DataContract(Name="HyperVInventorySettings", Namespace= "http://schemas.valtemex.com/2008/Orion")]
    public class HyperVInventorySettings : InventorySettingsBase
    {
	}
}
