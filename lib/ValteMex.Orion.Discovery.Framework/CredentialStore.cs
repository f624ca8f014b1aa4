/*
 * Collects the credentials a discovery run may try, in the order they were added, and hands out
 * those of a requested type. Both calls lock the same list, so adds and reads from several threads
 * do not interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Common.Security;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Discovery.Framework
{
    /// <summary>
    /// The credentials a discovery process tries, kept in the order they were added.
    /// </summary>
    public class CredentialStore : ICredentialManager
    {
        private readonly List<Credential> credentials = new List<Credential>();

        public void AddCredentials(Credential credential)
        {
            if (credential == null)
                throw new ArgumentNullException("credential");

            lock (credentials)
                credentials.Add(credential);
        }

        public List<T> GetCredentialsOfType<T>()
        {
            // Returns a new list, so later adds do not change a list already handed out.
            lock (credentials)
                return credentials.OfType<T>().ToList();
        }
    }
}
