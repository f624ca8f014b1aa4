/*
 * Contract for getting a list of credentials of a requested type.
 */
using System.Collections.Generic;

namespace ValteMex.Common.Security
{
	public interface ICredentialManager
	{
		List<T> GetCredentialsOfType<T>();
	}
}
