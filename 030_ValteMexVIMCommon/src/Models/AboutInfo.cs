/*
 * Carries descriptive product and infrastructure information as public fields that serialize under
 * fixed contract names.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class AboutInfo
	{
		/// <summary>
		/// All four members share Order 1, so the serializer places them alphabetically by contract
		/// name.
		/// </summary>
		[DataMember(Name = "FullName", Order = 1)]
		public String FullName;
		
		[DataMember(Name = "InfrastuctureType", Order = 1)]
		public InfrastructureType InfrastuctureType;
		
		[DataMember(Name = "ProductName", Order = 1)]
		public String ProductName;
		
		[DataMember(Name = "ProductVersion", Order = 1)]
		public String ProductVersion;
	}
}
