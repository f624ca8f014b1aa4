/*
 * Maps the VIM Credential model onto the shared credential store, keeping records under the owner
 * "VIM" except in GetCredential(id, owner). Records are converted both ways, Description doubles
 * as the shared Name, and long IDs are narrowed to int for the store. The CorruptedIncluded
 * variants and UpdateCredential pass a flag that tolerates records that fail to decrypt. The store
 * object is created lazily on first use and then shared by all calls.
 */
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.VIM.Common.Models;
using ValteMex.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Credential = ValteMex.VIM.Common.Models.Credential;

namespace ValteMex.VIM.Contract
{
    public class VimCredentialManager : IVimCredentialManager
    {
        private object _sharedCredentialManagerLock = new object();
        private CredentialManager _sharedCredentialManager = null;
        private CredentialManager SharedCredentialManager
        {
            get
            {
                // The lock ensures that concurrent first calls create just one store.
                lock (_sharedCredentialManagerLock)
                {
                    if (_sharedCredentialManager == null)
                    {
                        _sharedCredentialManager = new CredentialManager();
                    }
                }
                return _sharedCredentialManager;
            }
        }

        #region IVimCredentialManager Memebers

		public void AddCredential(Credential credential)
		{
			// For a new credential (ID 0 or less) this builds a fresh record. The ID assigned by
			// the store is then copied back, and Value throws if the store left it null.
			var sharedCred = ConvertToSharedCredentials(credential);
			SharedCredentialManager.AddCredential("VIM", sharedCred);
			credential.ID = sharedCred.ID.Value;
		}

		public void DeleteCredential(long credentialId)
		{
			// In an unchecked context the cast keeps only the low 32 bits, e.g. 2147483648 becomes
			// -2147483648.
			SharedCredentialManager.DeleteCredential("VIM", (int)credentialId );
		}


		public void DeleteCredential(Credential credential)
		{
			// For an existing ID, the stored record is read first, without ignoring decrypt
			// errors, and its fields are overwritten before deletion.
			var sharedCred = ConvertToSharedCredentials(credential);
			SharedCredentialManager.DeleteCredential("VIM", sharedCred);
		}

		public Credential GetCredential(long id)
		{
			return ConvertFromSharedCredentials(
			SharedCredentialManager.GetCredential<UsernamePasswordCredential>( "VIM", (int)id));
		}

        public Credential GetCredential(long id, string owner)
        {
            return ConvertFromSharedCredentials(
            SharedCredentialManager.GetCredential<UsernamePasswordCredential>(owner, (int)id));
        }

		public Credential GetCredentialCorruptedIncluded(long id)
		{
			return ConvertFromSharedCredentials(
			SharedCredentialManager.GetCredential<UsernamePasswordCredential>("VIM", (int)id, true));
		}

		public IEnumerable<Credential> GetCredentials()
		{
			return ConvertFromSharedCredentials(
			SharedCredentialManager.GetCredentials<UsernamePasswordCredential>("VIM"));
		}

		public IEnumerable<Credential> GetCredentialsCorruptedIncluded()
		{
			return ConvertFromSharedCredentials(
			SharedCredentialManager.GetCredentials<UsernamePasswordCredential>("VIM", true));
		}


		public IEnumerable<Credential> GetCredentials(string name)
		{
			return ConvertFromSharedCredentials(
			SharedCredentialManager.GetCredentials<UsernamePasswordCredential>("VIM", name));
		}

		/// <summary>
		/// Fills Username and Password on the caller's own objects, looked up by ID. An item that
		/// fails is logged and left unchanged, and the same sequence is returned.
		/// </summary>
		public IEnumerable<Credential> GetCredentials(IEnumerable<Credential> credentials)
		{
			foreach (var cred in credentials)
			{
				try
				{
					var decryptedCred = GetCredential(cred.ID);
					cred.Username = decryptedCred.Username;
					cred.Password = decryptedCred.Password;
				}
				catch ( Exception x )
				{
					new Log().ErrorFormat( "Error when reading VIM credentials \"{0}\" (ID={1}): {2}", cred.Description, cred.ID, x );
				}
			}
			return credentials;
		}

		/// <summary>
		/// Get credentials even if they're corrupted - don't throw CryptographicException on corrupted credentials
		/// </summary>
		public IEnumerable<Credential> GetCredentialsCorruptedIncluded(IEnumerable<Credential> credentials)
		{
			foreach ( var cred in credentials )
			{
				try
				{
					var decryptedCred = GetCredentialCorruptedIncluded( cred.ID );
					cred.Username = decryptedCred.Username;
					cred.Password = decryptedCred.Password;
				}
				catch (Exception x)
				{
					new Log().ErrorFormat("Error when reading VIM credentials \"{0}\" (ID={1}): {2}", cred.Description, cred.ID, x);
				}
			}
			return credentials;
		}

		public void UpdateCredential(Credential credential)
		{
			// Passes true so that a stored record that no longer decrypts can still be overwritten
			// with the new values.
			var sharedCred = ConvertToSharedCredentials(credential, true);
			SharedCredentialManager.UpdateCredential("VIM", sharedCred);
		}

        #endregion

        #region private methods

        private UsernamePasswordCredential ConvertToSharedCredentials(Credential credential)
        {
            return ConvertToSharedCredentials(credential, false);
        }

		/// <summary>
		/// An ID above zero loads the stored record and overwrites its fields; otherwise a new,
		/// unsaved record is built. In both cases Name is set from Description.
		/// </summary>
		private UsernamePasswordCredential ConvertToSharedCredentials(Credential credential, bool ignoreDecryptErrors)
		{
            UsernamePasswordCredential sharedNet = null;

            if (credential.ID > 0)
            {
                sharedNet = SharedCredentialManager.GetCredential<UsernamePasswordCredential>("VIM", (int)credential.ID, ignoreDecryptErrors);
                sharedNet.Description = credential.Description;
                sharedNet.Name = credential.Description;
                sharedNet.Password = credential.Password;
                sharedNet.Username = credential.Username;
            }
            else
            {
                sharedNet = new UsernamePasswordCredential()
                {
                    Name = credential.Description,
                    Description = credential.Description,
                    Username = credential.Username,
                    Password = credential.Password
                };
            }

            return sharedNet;
        }

        private Credential ConvertFromSharedCredentials(UsernamePasswordCredential credential)
        {
            // A null store ID maps to 0, which ConvertToSharedCredentials later treats as a new
            // record.
            return new Credential()
            {
                ID = credential.ID ?? 0,
                Description = credential.Description,
                Username = credential.Username,
                Password = credential.Password
            };
        }

		private List<Credential> ConvertFromSharedCredentials(IEnumerable<UsernamePasswordCredential> sharedCredentials)
		{
			var credentials = new List<Credential>();

			foreach (var sharedCred in sharedCredentials)
			{
				credentials.Add(ConvertFromSharedCredentials(sharedCred));
			}

			return credentials;
		}
	
		public bool ExistsCorruptedCredentials()
		{
			// Reads with decrypt errors ignored, so broken records are returned and can be checked
			// through IsBroken.
			var creds = SharedCredentialManager.GetCredentials<UsernamePasswordCredential>("VIM", true  );
			return creds.Any( item=>item.IsBroken );
		}


		#endregion

	}
}
