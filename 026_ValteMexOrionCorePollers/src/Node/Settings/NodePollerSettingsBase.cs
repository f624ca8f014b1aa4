/*
 * Base poller settings holding a collection period as a whole number of minutes, with a TimeSpan
 * view computed on each read.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Settings
{
	[Serializable]
	[DataContract(
		Name = "NodePollerSettingsBase",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class NodePollerSettingsBase : PollerSettingsBase
	{
		public NodePollerSettingsBase()
		{ }

		public NodePollerSettingsBase(int statCollection)
		{
			CollectionPeriod = statCollection;
		}

		[DataMember]
		public int CollectionPeriod { get; set; }

		public TimeSpan CollectionPeriodSpan
		{
			// Reads CollectionPeriod as minutes, so 10 gives 00:10:00 and 0 gives TimeSpan.Zero.
			get { return TimeSpan.FromMinutes(CollectionPeriod); }
		}
	}
}
