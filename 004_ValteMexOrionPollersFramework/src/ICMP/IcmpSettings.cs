/*
 * Node settings holding a target IP. The IP is serialized as a string named IP through a private
 * property that formats it with ToString and reads it back with IPAddress.Parse.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework.ICMP
{
	[Serializable]
	[DataContract(Name = "IcmpSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class IcmpSettings : SettingsBase
	{
		public IPAddress TargetIP { get; set; }

		[DataMember(Name = "IP")]
		private string TargetIPStr
		{
			get
			{
				return TargetIP.ToString();
			}
			set
			{
				TargetIP = IPAddress.Parse(value);
			}
		}

		public IcmpSettings()
		{
			TargetIP = IPAddress.Any;
		}

		public override object Clone()
		{
			// The address is rebuilt from its bytes, so the copy does not share the IPAddress
			// instance.
			return new IcmpSettings { TargetIP = new IPAddress(TargetIP.GetAddressBytes()) };
		}
	}
}
