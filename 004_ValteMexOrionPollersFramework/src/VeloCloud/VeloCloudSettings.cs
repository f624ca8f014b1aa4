/*
 * Serializable settings for polling one node through VeloCloud: node id, organization id,
 * endpoint, plus an API key and a username/password credential.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Pollers.Framework.VeloCloud
{
	[DataContract(Name = "VeloCloudSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class VeloCloudSettings : SettingsBase
	{
		[DataMember]
		public int NodeId { get; set; }

		[DataMember]
		public string OrganizationId { get; set; }

		[DataMember]
		public string Endpoint { get; set; }

		[DataMember]
		public ApiKeyCredential ApiKey { get; set; }

		[DataMember]
		public UsernamePasswordCredential Credential { get; set; }

		public override object Clone()
		{
			// This is a shallow copy: both credential objects are shared with the original rather
			// than duplicated, so changing one also changes the other.
			return new VeloCloudSettings
			{
				NodeId = NodeId,
				OrganizationId = OrganizationId,
				Endpoint = Endpoint,
				Credential = Credential,
				ApiKey = ApiKey
			};
		}
	}
}
