/*
 * Holds one parsed macro result: property name and value, original text, format and a global
 * level.
 */
namespace ValteMex.Orion.Core.Models.MacroParsing
{
	public class MacroResult
	{
		public int GlobalLevel { get; set; }
		public string PropertyName { get; set; }
		public string PropertyValue { get; set; }
		public string OriginalValue { get; set; }
		public string Format { get; set; }
	}
}
