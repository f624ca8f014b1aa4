/*
 * Declares operations to add, update and delete Credential objects and to read them by id, by id
 * with an owner string, by name, or from a given sequence; the CorruptedIncluded variants and
 * ExistsCorruptedCredentials mirror these reads under separate names.
 */
using System.Collections.Generic;

namespace ValteMex.VIM.Contract
{
    using Common.Models;

    public interface IVimCredentialManager
    {
        void AddCredential(Credential credential);
        void DeleteCredential(long credentialId);
        void DeleteCredential(Credential credential);
        Credential GetCredential(long id);
        Credential GetCredential(long id, string owner);
        Credential GetCredentialCorruptedIncluded(long id);
        IEnumerable<Credential> GetCredentials();
        IEnumerable<Credential> GetCredentialsCorruptedIncluded();
        IEnumerable<Credential> GetCredentials(string name);
        IEnumerable<Credential> GetCredentials(IEnumerable<Credential> credentials);
        IEnumerable<Credential> GetCredentialsCorruptedIncluded(IEnumerable<Credential> credentials);
        void UpdateCredential(Credential credential);
         bool ExistsCorruptedCredentials();
    }
}
