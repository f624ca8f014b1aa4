/*
 * Pairs a macro property name with the format to apply.
 */
namespace ValteMex.Orion.Core.Models.MacroParsing
{
	public class MacroVariable
	{
		public string PropertyName { get; set; }
		public string Format { get; set; }
	}
}
