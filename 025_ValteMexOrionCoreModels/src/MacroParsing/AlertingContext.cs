using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Alerting;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	/// <summary>
	/// This context will contains information right after a alert triggered in orion
	/// </summary>
	[DataContract(Name = "AlertingContext", Namespace = DataContractNamespaces.OrionCore)]
	public class AlertingContext : ContextBase
	{
		/// <summary>
		/// Name of the context (displayed in UI)
		/// </summary>
        [DataMember]
		public string DisplayName
		{
			// Always returns a localized resource text. The empty setter lets deserialization
			// assign a value, which is then dropped.
			get { return Resources2.LIBCODE_VL0_2; }
			set { }
		}

		#region Configuration context properties
        /// <summary>
		/// raw alert id, only valid for reset carrying some alert context
		/// </summary>
		[DataMember]
		public int? AlertID { get; set; }

		[DataMember]
		public Guid AlertDefID { get; set; }

		[DataMember]
		public string AlertName { get; set; }

		[DataMember]
		public string AlertDescription { get; set; }

		[DataMember]
		public string AlertMessage { get; set; }
		
		[DataMember]
		public string ObjectType { get; set; }

		[DataMember]
		public AlertSeverity Severity { get; set; }

		[DataMember]
		public DateTime LastEdit { get; set; }
		#endregion

		#region Message context properties

		[DataMember]
		public DateTime AlertTriggerTime { get; set; }

		[DataMember]
		public bool Acknowledged { get; set; }

		[DataMember]
		public string AcknowledgedBy { get; set; }

		[DataMember]
		public DateTime AcknowledgedTime { get; set; }

		[DataMember]
		public string Notes { get; set; }

		[DataMember]
		public int AlertTriggerCount { get; set; }

		[DataMember]
		public bool IsGlobalAlert { get; set; }

		[DataMember]
		public DateTime AlertResetTime { get; set; }

		/// <summary>
		/// AlertActiveID, AlertObjectID and EventType are nullable. Null means no value was
		/// supplied, which is distinct from zero.
		/// </summary>
		[DataMember]
		public long? AlertActiveID { get; set; }
		
		[DataMember]
		public int? AlertObjectID { get; set; }

		[DataMember]
		public int? EventType { get; set; }
		#endregion
	}
}
