/*
 * Holds data contract settings for account automonitoring: the regions to scan and an optional
 * proxy.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.CloudMonitoring.Shared.Configuration.Net;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.VIM.Pollers.CloudAWS.Settings
{
	/// <summary>
	/// KnownType lets the serializer handle ProxyConfiguration values in the Proxy member.
	/// </summary>
	[Serializable]
	[DataContract(Name = "AutomonitoringPollerSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[KnownType(typeof(ProxyConfiguration))]
	public class AccountAutomonitoringPollerSettings : PollerSettingsBase
	{
		[DataMember]
		public AwsRegion[] Regions { get; set; }

		[DataMember]
		public ProxyConfiguration Proxy { get; set; }
	}
}
