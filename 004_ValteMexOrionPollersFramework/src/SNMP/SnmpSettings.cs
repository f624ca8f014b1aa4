using System;
using System.Runtime.Serialization;
using System.Net;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
	/// <summary>
	/// SNMP specific node settings.
	/// </summary>
	[Serializable]
	[DataContract(Name = "SnmpSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class SnmpSettings : SettingsBase
	{
		/// <summary>
		/// SNMP IP address of the polled node.
		/// </summary>
		public IPAddress TargetIP { get; set; }

		/// <summary>
		/// The IP in the string format. 
		/// </summary>
		[DataMember(Name = "IP")]
		private string TargetIPStr
		{
			// This getter throws if TargetIP is null; the constructor default of IPAddress.Any
			// avoids that on new objects.
			get { return TargetIP.ToString(); }
			// Parse throws on a malformed or null address, which fails the deserialization.
			set { TargetIP = System.Net.IPAddress.Parse(value); }
		}

		/// <summary>
        /// The TCP port of SNMP service (typically 161).
		/// </summary>
		[DataMember]
		public Int32 AgentPort { get; set; }

		/// <summary>
		/// SNMP protocol version.
		/// </summary>
		[DataMember]
		public SNMPVersion ProtocolVersion { get; set; }

		/// <summary>
		/// InterQueryDelayMs setting.
		/// </summary>	
		[DataMember]
		public int InterQueryDelayMs { get; set; }

		/// <summary>
		/// Initialize a new SnmpSetting object with its default values.
		/// </summary>
		public SnmpSettings()
		{
            // IPAddress.Any is a placeholder that gives TargetIP a value before a real target is
            // set.
            TargetIP = IPAddress.Any;
			AgentPort = 161;
			ProtocolVersion = SNMPVersion.SNMP2c;
			InterQueryDelayMs = 0;
		}

		/// <summary>
		/// Return a new SnmpSettings object with the same settings as the current object
		/// except for target. The caller must supply an IP address to target. 
		/// </summary>
		public SnmpSettings CloneWithDifferentIp(IPAddress ip)
		{
            if (ip == null)
            {
                throw new ArgumentNullException("ip");
            }

			// The new settings object keeps the port, version and delay and takes only the new
			// address.
			return new SnmpSettings()
			{
				AgentPort = this.AgentPort,
				ProtocolVersion = this.ProtocolVersion,
				TargetIP = ip, 
				InterQueryDelayMs = this.InterQueryDelayMs
			};
		}

		/// <summary>
		/// Clone method to create a deep copy of this object.
		/// </summary>
		public override object Clone()
		{
			//Using IPAddress() here is deliberate, if you try to copy
			//the same reference between two objects and that IP later
			//changes from underneath them, then the new IP address
			//will not be the same on both objects
			return new SnmpSettings()
			{
				AgentPort = this.AgentPort,
				ProtocolVersion = this.ProtocolVersion,
				TargetIP = new IPAddress(this.TargetIP.GetAddressBytes()),
				InterQueryDelayMs = this.InterQueryDelayMs
			};
		}

		/// <summary>
		/// Deserialization callback. Sets properties default values.
		/// </summary>
		/// <param name="context">Streaming context.</param>
		[OnDeserializing]
		public void OnDeserializing(StreamingContext context)
		{
			// Data contract deserialization does not run the constructor, so this sets the delay's
			// default when the stream carries no value for it.
			InterQueryDelayMs = 0;
		}
	}
}
