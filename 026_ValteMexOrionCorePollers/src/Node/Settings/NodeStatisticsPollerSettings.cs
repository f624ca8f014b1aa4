/*
 * Statistics poller settings whose default collection period is DefaultStatCollection, which the
 * base turns into ten minutes.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Node.Settings
{
	[Serializable]
	[DataContract(
		Name = "NodeStatisticsPollerSettings",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class NodeStatisticsPollerSettings : NodePollerSettingsBase
	{
		public const int DefaultStatCollection = 10;

		public NodeStatisticsPollerSettings()
			: base(DefaultStatCollection)
		{ }
	}
}
