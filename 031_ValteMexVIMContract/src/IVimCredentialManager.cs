using System.Collections.Generic;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Contract {
	/// <summary>
	/// Stores credentials in the shared store under the "VIM" owner, except where an owner is
	/// passed explicitly.
	/// </summary>
	public interface IVimCredentialManager {
		void AddCredential( Credential credential );
		void UpdateCredential( Credential credential );

		void DeleteCredential( long credentialId );
		void DeleteCredential( Credential credential );

		/// <summary>
		/// Get credential with the passed id
		/// </summary>
		Credential GetCredential( long id );

		/// <summary>
		/// Reads from the given owner instead of "VIM".
		/// </summary>
		Credential GetCredential(long id, string owner);

		/// <summary>
		/// Get credential even if it's corrupted - don't throw CryptographicException on corrupted credentials
		/// </summary>
		Credential GetCredentialCorruptedIncluded( long id );

		IEnumerable<Credential> GetCredentials();

		/// <summary>
		/// Get credentials even if they're corrupted - don't throw CryptographicException on corrupted credentials
		/// </summary>
		IEnumerable<Credential> GetCredentialsCorruptedIncluded();

		IEnumerable<Credential> GetCredentials( string name );
		/// <summary>
		/// Fills in username and password on the passed objects and returns the same sequence.
		/// </summary>
		IEnumerable<Credential> GetCredentials( IEnumerable<Credential> credentials );

		/// <summary>
		/// Get credentials even if they're corrupted - don't throw CryptographicException on corrupted credentials
		/// </summary>
		IEnumerable<Credential> GetCredentialsCorruptedIncluded(IEnumerable<Credential> credentials);
	}
}
