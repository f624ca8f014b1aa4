/*
 * String-keyed dictionary of values. Its constructor requires a type metadata name and stores it
 * under a reserved key, so each bag built this way starts with one entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework.Declarative
{
	[Serializable]
	[DataContract(Name = "DeclarativePropertyBag", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class DeclarativePropertyBag : Dictionary<string, object>
	{
		public const string TypeMetadataNameKey = "__declarative:TypeMetadataName";

		public DeclarativePropertyBag(string typeMetadataName)
		{
			// Empty and whitespace-only names are rejected, and so is null, all with
			// ArgumentException.
			if (String.IsNullOrWhiteSpace(typeMetadataName))
				throw new ArgumentException("'typeMetadataName' cannot be null or whitespace.", "typeMetadataName");

			this.Add(TypeMetadataNameKey, typeMetadataName);
		}
	}
}
