using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	/// <summary>
	/// Definition of macro in macro picker wcf rest service.
	/// </summary>
	[Serializable]
	[DataContract(Name = "MacroPickerDefinition", Namespace = DataContractNamespaces.OrionCore)]
	public class MacroPickerDefinition
	{
		/// <summary>
		/// Runtime identifier for Common Models.MacroParsing.Data.MacroDefinition
		/// </summary>
		[DataMember]
		public MacroDefinition MacroDefinition;

		/// <summary>
		/// Collection of available formatters, that can be used with this macro
		/// </summary>
		[DataMember]
		public List<DataFormatterDefinition> FormatterDefinitions;

		/// <summary>
		/// Formatted value of macro, i.e $ {NODE.DETAILSURL:hyperlink}
		/// </summary>
		[DataMember]
		public string FormattedValue;

		/// <summary>
		/// Original value of macro, i. e. $ {NODE.DETAILSURL} 
		/// </summary>
		[DataMember]
		public string OriginalValue;

		/// <summary>
		/// Determines whether macro has been marked as favorite and therefore should be already on top
		/// </summary>
		[DataMember]
		public bool IsFavorite;
	}
}
