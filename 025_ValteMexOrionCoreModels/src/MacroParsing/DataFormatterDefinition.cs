using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	/// <summary>
	/// Pairs a formatter id with its display name. The public fields are serialized directly.
	/// </summary>
	[Serializable]
	[DataContract(Name = "DataFormatterDefinition", Namespace = DataContractNamespaces.OrionCore)]
	public class DataFormatterDefinition
	{
		/// <summary>
        /// Id of formatter
		/// </summary>
		[DataMember]
		public string FormatId;

		/// <summary>
		/// Display name of formatter
		/// </summary>
		[DataMember]
		public string DisplayName;
	}
}
