using System;
using System.Runtime.Serialization;
using System.Text;

namespace ValteMex.Orion.Pollers.Framework.ICMP
{
	/// <summary>
	/// Machine-wide ping settings shared by every ICMP poller; the constructor fills in the
	/// defaults below.
	/// </summary>
	[Serializable]
	[DataContract(Name = "IcmpGlobalSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class IcmpGlobalSettings : GlobalSettingsBase
	{
		/// <summary>
		/// The default ICMP timeout is 2500 ms
		/// </summary>
		public const int DefaultIcmpTimeout = 2500;
		/// <summary>
		/// The default ICMP payload is the string "ValteMex Status Query".
		/// </summary>
		public const string DefaultIcmpPayload = "ValteMex Status Query";
		/// <summary>
		/// If a response time is not able to be successfully obtained, resend this many times.
		/// </summary>
		public const int DefaultIcmpRetries = 1;

		[DataMember]
		public byte[] IcmpPayload { get; set; }

		[DataMember]
		public int Timeout { get; set; }

		/// <summary>
		/// Number of extra attempts after the first failure, so the default of 1 means at most two
		/// pings.
		/// </summary>
		[DataMember]
		public int ResponseTimeRetryCount { get; set; }

		public IcmpGlobalSettings()
		{
			// The payload is the ASCII bytes of the default text, so its length equals the
			// character count.
			IcmpPayload = Encoding.ASCII.GetBytes(DefaultIcmpPayload);
			Timeout = DefaultIcmpTimeout;
			ResponseTimeRetryCount = DefaultIcmpRetries;
		}
	}
}
