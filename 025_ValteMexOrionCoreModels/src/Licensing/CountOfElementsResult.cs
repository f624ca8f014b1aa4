/*
 * Returns a list of element counts along with a validation key string.
 */
using ValteMex.Common.Utility;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Licensing
{
    [Serializable]
	[DataContract(Name = "CountOfElementsResult", Namespace = DataContractNamespaces.OrionCore)]
	public class CountOfElementsResult
	{
		[DataMember]
		public string ValidationKey { get; set; }

		[DataMember]
		public List<CountOfElementsItem> CountOfElements { get; set; }


		/// <summary>
		/// The list is created here so callers can add items at once. DataContractSerializer does
		/// not run constructors, so a deserialized instance takes its list from the stream.
		/// </summary>
		public CountOfElementsResult()
		{
			this.CountOfElements = new List<CountOfElementsItem>();
		}
	}
}
