using System;
using System.Runtime.Serialization;
using System.Security;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	/// <summary>
	/// Holds macro defintion. A Macro is kind of variable tthat can be parsed into actual value by MacroParser using contexts.
	/// </summary>
	[Serializable]
	[DataContract(Name = "MacroDefinition", Namespace = DataContractNamespaces.OrionCore)]
	public class MacroDefinition
	{
		/// <summary>
		/// Unique macro identifier. It is not displayed to user and is required to have valid value.
		/// </summary>
		[DataMember]
		public string ID;

		/// <summary>
		/// Helper field for internal plugin detection. Do not rely on that field. It can be removed without any problems.
		/// </summary>
		[DataMember]
		public string PluginID;

		/// <summary>
		/// Name of macro displayed to user. Required to have valid value.
		/// </summary>
		[DataMember]
		public string DisplayName;

		/// <summary>
		/// Default C# data type of macro after parsing. Value is used for creation of default format and to show information to user.
		/// </summary>
		[DataMember]
		public string OutputDataType;

		/// <summary>
		/// Determines ID of format that will be applied on macro result (all custom formats have to be  macroresult-> string. (Same as default output type)).
		/// </summary>
		[DataMember]
		public string DefaultFormatter;
		/// <summary>
		/// Name of Macro category that will be used in macro lists and / or in macro picker in UI.
		/// </summary>
		[DataMember]
		public string Category;

		/// <summary>
		/// Units of Macro, e.g. "Percent", "KBPS", "Celsius", etc.
		/// </summary>
		public string Units;
		/// <summary>
		/// Application type of Macro, e.g. "SAM", "DPI", "APM", etc.
		/// </summary>
		public string ApplicationType;

		/// <summary>
		/// The four-argument form sets DefaultFormatter to an empty string rather than null.
		/// PluginID stays null.
		/// </summary>
		public MacroDefinition(string id, string displayName, string outputDataType, string category)
			: this(id, displayName, outputDataType, string.Empty, category)
		{ }

		/// <summary>
		/// Units and ApplicationType stay null here. Those two fields carry no DataMember, so data
		/// contract serialization never transfers them.
		/// </summary>
		public MacroDefinition(string id, string displayName, string outputDataType, string defaultFormatter, string category)
		{
			this.ID = id;
			this.DisplayName = displayName;
			this.OutputDataType = outputDataType;
			this.DefaultFormatter = defaultFormatter;
			this.Category = category;
		}

		/// <summary>
		/// The arguments come in a different order from the constructor: category comes before
		/// applicationType and units. Units and ApplicationType set here exist only on this
		/// instance and are not serialized.
		/// </summary>
		public static MacroDefinition CreateMacroDefinition(string id, string displayName, string outputDataType, string category, string applicationType, string units)
		{
			var result = new MacroDefinition(id, displayName, outputDataType, category);
			result.Units = units;
			result.ApplicationType = applicationType;
			return result;
		}
	}
}
