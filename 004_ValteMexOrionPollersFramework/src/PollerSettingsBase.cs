/*
 * Empty serializable root for poller settings; XmlNamespace repeats the namespace used in its data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework
{
	[DataContract(Name = "PollerSettingsBase", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public abstract class PollerSettingsBase
	{
		public const string XmlNamespace = "http://schemas.valtemex.com/2008/Orion";
	}
}
