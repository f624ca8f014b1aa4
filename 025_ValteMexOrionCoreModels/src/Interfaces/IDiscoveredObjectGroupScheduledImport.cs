/*
 * Scheduled-import group with a GUID and SQL texts for total and new counts.
 */
using System;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveredObjectGroupScheduledImport : IDiscoveredObjectGroup
	{
		Guid ID { get; }
		string GetSqlQueryCount();
		string GetSqlQueryNewCount();
	}
}
