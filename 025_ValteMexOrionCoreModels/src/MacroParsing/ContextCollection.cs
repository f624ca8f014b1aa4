using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	/// <summary>
	/// This context must be used when multiple SWIS entities are part of a certain context/object. Used to access their attributes in message templates.
	/// </summary>
	[DataContract(Name = "ContextCollection", Namespace = DataContractNamespaces.OrionCore)]
	public class ContextCollection : ContextBase
	{
		/// <summary>
		/// Holds nested contexts of any ContextBase kind. The constructor makes it empty rather
		/// than null.
		/// </summary>
		[DataMember]
		public IList<ContextBase> Contexts { get; set; }

		/// <summary>
		/// common swis type of all contexts, i.e. Orion.Node
		/// </summary>
		[DataMember]
		public string EntityType { get; set; }

		public ContextCollection()
		{
			Contexts = new List<ContextBase>();
		}
	}
}
