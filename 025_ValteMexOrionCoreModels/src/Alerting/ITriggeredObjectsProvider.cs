/*
 * Returns the triggered objects as a collection of strings.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Alerting
{
	public interface ITriggeredObjectsProvider
	{
		ICollection<string> GetTriggeredObjects();
	}
}
