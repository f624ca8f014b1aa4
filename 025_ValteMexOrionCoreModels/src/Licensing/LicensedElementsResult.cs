/*
 * Pairs a validation key with the list of licensed elements, both serialized as data members.
 */
using ValteMex.Common.Utility;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Licensing
{
    [Serializable]
	[DataContract(Name = "LicensedElementsResult", Namespace = DataContractNamespaces.OrionCore)]
	public class LicensedElementsResult
	{
		[DataMember]
		public string ValidationKey { get; set; }

		[DataMember]
		public IList<LicensedElementItem> LicensedElements { get; set; }

		/// <summary>
		/// LicensedElements starts as an empty List, although the property accepts any IList
		/// implementation.
		/// </summary>
		public LicensedElementsResult()
		{
			this.LicensedElements = new List<LicensedElementItem>();
		}
	}
}
