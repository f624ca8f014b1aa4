/*
 * Lists entities and maps between object types, entities and entity full names.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Alerting
{
	public interface IEntityProvider
	{
		IEnumerable<Entity> Items { get; }
		Entity GetEntityByObjectType(string objectType);
		string GetObjectTypeByEntityFullName(string entityFullName);
	}
}
