/*
 * Serializable bundle of a poller assignment, its settings and a setting ID, converted to and from
 * XML through the shared serialization helper.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Pollers.Framework
{
	[DataContract(Name = "PollerConfiguration", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class PollerConfiguration
	{
		public PollerConfiguration()
		{
			this.Assignment = null;
			this.Settings = null;
			// Instances created with new start with SettingID -1 rather than 0, and with no
			// assignment or settings.
			this.SettingID = -1;
		}

		[DataMember]
		public PollerAssignment Assignment { get; set; }

		[DataMember]
		public PollerSettingsBase Settings { get; set; }

		[DataMember]
		public int SettingID { get; set; }

		[Obsolete("Start using Json format")]
		public string ToXmlString()
		{
			return SerializationHelper.ToXmlString(this);
		}

		public static PollerConfiguration FromXmlString(string xml)
		{
			return SerializationHelper.FromXmlString<PollerConfiguration>(xml);
		}
	}
}
