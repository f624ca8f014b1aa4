using System.Runtime.Serialization;
using ValteMex.InformationService.Contract2;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	/// <summary>
	/// This context must be used when data comes from SwisEntity
	/// </summary>
	[DataContract(Name = "SwisEntityContext", Namespace = DataContractNamespaces.OrionCore)]
	public class SwisEntityContext : ContextBase
	{
		[DataMember]
		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}
		
		/// <summary>
		/// DataContractSerializer does not run field initializers. A payload without DisplayName
		/// therefore leaves this null instead of the default text. Unlike the other contexts, this
		/// name is stored and can be changed.
		/// </summary>
		private string displayName = "Net object properties";

		/// <summary>
		/// Swis entity type of the context, e.g. Orion.Nodes
		/// </summary>
		[DataMember]
		public string EntityType { get; set; }

		/// <summary>
		/// Swis uri of the context, e.g. swis://10.10.10.1/Orion/NetObjects/N:10
		/// </summary>
		[DataMember]
		public string EntityUri { get; set; }

		/// <summary>
		/// Swis related context entity, ie. N:10
		/// </summary>
		[DataMember]
		public PropertyBag EntityProperties { get; set; }
	}
}
