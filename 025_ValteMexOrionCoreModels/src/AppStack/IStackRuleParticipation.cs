/*
 * Describes how one stack takes part in rules: its supported entities and root entries, its
 * categories, and per-entity mapping, twin, key and order.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.AppStack
{
	public interface IStackRuleParticipation
	{
		string Stack { get; }

		IEnumerable<string> SupportedEntities { get; }

		IEnumerable<string> SupportedRootEntries { get; }

		IEnumerable<StackRuleCategory> GetCategories();

		string MapToSupportedEntity(string entity);

		MembershipTwinEntry MapToTwin(string entity);

		string GetEntityKey(string entity);

		int GetOrder(string entity);
	}
}
