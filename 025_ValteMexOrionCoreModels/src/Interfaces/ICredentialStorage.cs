/*
 * Returns the stored credential list as a sequence of integers.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface ICredentialStorage
	{
		IEnumerable<int> GetCredentialList();
	}
}
