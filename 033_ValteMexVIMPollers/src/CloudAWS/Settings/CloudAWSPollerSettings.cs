/*
 * Holds the data contract settings for polling one AWS region of one account. These are the
 * polling interval, instance ids, a switch that disables CloudWatch, and an optional proxy.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.CloudMonitoring.Shared.Configuration.Net;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.VIM.Pollers.CloudAWS.Settings
{
	[Serializable]
	[DataContract(Name = "CloudAWSPollerSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[KnownType(typeof (ProxyConfiguration))]
	public class CloudAWSPollerSettings : PollerSettingsBase
	{
		[DataMember]
		public int PollingInterval { get; set; }

		[DataMember]
		public int AccountId { get; set; }

		[DataMember]
		public AwsRegion Region { get; set; }

		[DataMember]
		public string[] InstanceIds { get; set; }

		[DataMember]
		public bool DisableCloudWatch { get; set; }

		[DataMember]
		public ProxyConfiguration Proxy { get; set; }

		/// <summary>
		/// Proxy is null-checked, so an unset proxy prints as an empty value, while Region.Name is
		/// read directly.
		/// </summary>
		public override string ToString()
		{
			return string.Format(
				"{0} Region:{1} Account:{2} PollingInterval:{3} DisableCloudWatch:{4} Proxy:{5}",
				nameof(CloudAWSPollerSettings), Region.Name, AccountId, PollingInterval, DisableCloudWatch, Proxy?.Host);
		}
	}
}
