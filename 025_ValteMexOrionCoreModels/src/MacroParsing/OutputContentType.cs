/*
 * Output format of macro parsing, HTML or plain text, serialized under those wire names.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "OutputContentType")]
	public enum OutputContentType
	{
		[EnumMember(Value = "HTML")]
		HTML,
		[EnumMember(Value = "PlainText")]
		PlainText
	}
}
