/*
 * Serializable global SNMP options with these defaults: request timeout 2500, 2 retries, 5 max
 * replies, HSRP enabled and the vulnerability check left on. The constructor writes the same
 * numbers as literals instead of using the public constants, so changing a constant alone leaves
 * the defaults unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
	[DataContract(Name = "SnmpGlobalSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class SnmpGlobalSettings : GlobalSettingsBase
	{
		public const int SNMP_MAX_REPLIES = 5;

		public const int SNMP_TIMEOUT = 2500;

		public const int SNMP_RETRIES = 2;

		public const bool SNMP_HSRPEnabled = true;

		[DataMember]
		public int RequestTimeout { get; set; }

		[DataMember]
		public int RequestRetries { get; set; }

		[DataMember]
		public int MaxReplies { get; set; }

		[DataMember]
		public bool HsrpEnabled { get; set; }

		/// <summary>
		/// With IsRequired false, a payload that lacks this member still deserializes, and the
		/// property keeps false.
		/// </summary>
		[DataMember(IsRequired = false, EmitDefaultValue = true)]
		public bool VulnerabilityCheckDisabled { get; set; }

		public SnmpGlobalSettings()
		{
			RequestTimeout = 2500;
			RequestRetries = 2;
			MaxReplies = 5;
			VulnerabilityCheckDisabled = false;
			HsrpEnabled = true;
		}
	}
}
