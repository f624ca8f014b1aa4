/*
 * Pairs a user ID with a token; both are set only through the constructor, and the private setters
 * keep them fixed for callers afterwards.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.WebIntegration
{
	[DataContract(Name="RemoteAccessToken", Namespace = "http://schemas.valtemex.com/2008/Core")]
	public class RemoteAccessToken 
	{
		public RemoteAccessToken(string userId, string token)
		{
			// Only null is rejected; empty strings are accepted for either value.
			if (userId == null) throw new ArgumentNullException("userId");
			if (token == null) throw new ArgumentNullException("token");
			UserId = userId;
			Token = token;
		}

		[DataMember]
		public string Token { get; private set; }

		[DataMember]
		public string UserId { get; private set; }
	}
}
