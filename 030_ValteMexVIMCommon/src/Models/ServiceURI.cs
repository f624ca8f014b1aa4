/*
 * Serializable data contract pairing a long Id with a URI string, with no logic of its own.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[Serializable]
	[DataContract(Name = "ServiceURI", Namespace = "http://schemas.valtemex.example/2008/Virtualization")]
	public class ServiceURI
	{

		public ServiceURI()
		{
		}

		[DataMember]
		public long Id { get; set; }

		[DataMember]
		public string URI { get; set; }

	}
}
