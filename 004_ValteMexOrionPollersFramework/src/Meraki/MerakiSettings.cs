/*
 * Serializable settings holding a node id, an organization id and a username/password credential.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Pollers.Framework.Meraki
{
	[Serializable]
	[DataContract(Name = "MerakiSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class MerakiSettings : SettingsBase
	{
		[DataMember(Name = "NodeId")]
		public int NodeId { get; set; }

		[DataMember(Name = "OrganizationId")]
		public string OrganizationId { get; set; }

		[DataMember(Name = "Credential")] 
		public UsernamePasswordCredential Credential { get; set; }
		/// <summary>
		/// Clone requires Credential to be set, since it reads Username and Password. The copy gets
		/// its own new credential object, not a shared one.
		/// </summary>
		public override object Clone()
		{
			return new MerakiSettings
				   {
					   NodeId = NodeId,
					   Credential = new UsernamePasswordCredential(Credential.Username, Credential.Password),
					   OrganizationId = OrganizationId
				   };
		}
	}
}
