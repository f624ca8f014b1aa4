/*
 * Returns the active objects as a collection of strings.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Alerting
{
	public interface IActiveObjectsProvider
	{
		ICollection<string> GetActiveObjects();
	}
}
