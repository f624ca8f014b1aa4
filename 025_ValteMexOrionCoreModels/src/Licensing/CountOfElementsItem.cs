/*
 * Carries one element count for licensing, tied to an engine id that is nullable and may be
 * absent.
 */
using ValteMex.Common.Utility;
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Licensing
{
    [Serializable]
	[DataContract(Name = "CountOfElementsItem", Namespace = DataContractNamespaces.OrionCore)]
	public class CountOfElementsItem
	{
		[DataMember]
		public int? EngineId { get; set; }

		[DataMember]
		public int Count { get; set; }
	}
}
