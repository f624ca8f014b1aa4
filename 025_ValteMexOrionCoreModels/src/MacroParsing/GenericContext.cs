/*
 * Supplies a generic macro context whose display name is always a fixed localized resource string.
 */
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	[DataContract(Name = "GenericContext", Namespace = DataContractNamespaces.OrionCore)]
	public class GenericContext : ContextBase
	{
		[DataMember]
		public string DisplayName
		{
			get { return Resources2.LIBCODE_VL0_1; }
			// The empty setter lets the data contract serializer round-trip the property, but any
			// incoming value is discarded.
			set { }
		}
	}
}
