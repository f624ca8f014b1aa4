/*
 * A prioritized polling method of one technology that enables or disables its assignments, for all
 * net objects or given IDs, returning integer arrays, and lists those assignments.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.Technology;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface ITechnologyPolling
	{
		string TechnologyID { get; }
		string TechnologyPollingID { get; }
		string DisplayName { get; }
		int Priority { get; }
		int[] EnableDisableAssignment(bool enable, int[] netObjectIDs);
		int[] EnableDisableAssignment(bool enable);
		IEnumerable<TechnologyPollingAssignment> GetAssignments();
		IEnumerable<TechnologyPollingAssignment> GetAssignments(int[] netObjectIDs);
	}
}
