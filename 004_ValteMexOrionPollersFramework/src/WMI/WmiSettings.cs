/*
 * Serializable per-node WMI settings: target address and authentication mode. The address is kept
 * as text in _targetIP and parsed on every read of TargetIP. The data contract writes it twice, as
 * TargetIP from the field and as IP from TargetIPStr; reading either member sets the same field.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using ValteMex.Orion.Core.Common.Enums;

namespace ValteMex.Orion.Pollers.Framework.WMI
{
	[Serializable]
	[DataContract(Name = "WmiSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class WmiSettings : SettingsBase
	{
		[DataMember(Name = "TargetIP")]
		private string _targetIP;

		[IgnoreDataMember]
		[XmlIgnore]
		[JsonIgnore]
		public IPAddress TargetIP
		{
			get
			{
				return IPAddress.Parse(_targetIP);
			}
			set
			{
				_targetIP = value.ToString();
			}
		}

		[DataMember]
		public WMIAuthenticationMode WmiAuthenticationMode { get; set; }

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

		public WmiSettings()
		{
			TargetIP = IPAddress.Any;
			WmiAuthenticationMode = WMIAuthenticationMode.Default;
		}

		public override string ToString()
		{
			return $"WmiSettings->TargetIP:{TargetIP}";
		}

		public WmiSettings CloneWithDifferentIp(IPAddress ip)
		{
			if (ip == null)
			{
				throw new ArgumentNullException("ip");
			}
			return new WmiSettings
			{
				TargetIP = ip,
				WmiAuthenticationMode = WmiAuthenticationMode
			};
		}

		public override object Clone()
		{
			return new WmiSettings
			{
				TargetIP = new IPAddress(TargetIP.GetAddressBytes()),
				WmiAuthenticationMode = WmiAuthenticationMode
			};
		}
	}
}
