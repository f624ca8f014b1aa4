using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Core.Models.Credentials 
{
    /// <summary>
    /// List of Credential that forwards every IList member, plus ForEach and RemoveAll, to a
    /// private DiscoveryPluginItems&lt;Credential&gt; field. That field, not the list interface, is
    /// the data member, so the data contract serializer writes and reads the inner collection. The
    /// class is also marked Serializable. Each constructor creates its own new inner collection.
    /// </summary>
    [DataContract(Name = "SerializableCredentialList", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class SerializableCredentialList : IList<Credential>
    {
        /// <summary>
        /// List of Credential
        /// We can't serialize interface types. Use DiscoveryPluginItems as a concrete implementation
        /// </summary>
        [DataMember]
        private DiscoveryPluginItems<Credential> credentials;

        /// <summary>
        /// Default ctor
        /// </summary>
        public SerializableCredentialList()
        {
            // Starting empty rather than null lets every forwarding member work right after
            // construction.
            this.credentials = new DiscoveryPluginItems<Credential>();
        }

        /// <summary>
        /// Initialization ctor, copies all items from source IEnumerable object
        /// </summary>
        /// <param name="source">Source to copy</param>
        public SerializableCredentialList(IEnumerable<Credential> source)
        {
            // A null source fails here with ArgumentNullException before anything is built.
            if (source == null) 
                throw new ArgumentNullException("source");

            this.credentials = new DiscoveryPluginItems<Credential>();
            // Items are added one by one in source order, and nothing here filters duplicates.
            foreach (Credential item in source)
                this.credentials.Add(item);
        }
                
        #region Implementation of List<Credential>

        public void ForEach(Action<Credential> action)
        {
            // Forwards to the inner collection.
            this.credentials.ForEach(action);
        }


        public int RemoveAll(Predicate<Credential> match)
        {
            // Returns the removed count as reported by the inner collection.
            return this.credentials.RemoveAll(match);
        }

        #endregion

        #region Implementation of IList<Credential>

        public int IndexOf(Credential item)
        {
            return this.credentials.IndexOf(item);
        }

        public void Insert(int index, Credential item)
        {
            this.credentials.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            this.credentials.RemoveAt(index);
        }

        /// <summary>
        /// Reads and writes go straight to the inner collection, so index range checks are its own.
        /// </summary>
        public Credential this[int index]
        {
            get { return this.credentials[index]; }
            set { this.credentials[index] = value; }
        }
            
        #endregion

        #region Implementation of ICollection<Credential>

        public void Add(Credential item)
        {
            this.credentials.Add(item);
        }

        public void Clear()
        {
            this.credentials.Clear();
        }

        public bool Contains(Credential item)
        {
            return this.credentials.Contains(item);
        }

        /// <summary>
        /// Copies into the caller's array starting at arrayIndex, with bounds checked by the inner
        /// collection.
        /// </summary>
        public void CopyTo(Credential[] array, int arrayIndex)
        {
            this.credentials.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.credentials.Count; }
        }

        public bool IsReadOnly
        {
            // Reports the inner collection's read-only state rather than a fixed value.
            get { return this.credentials.IsReadOnly; }
        }

        public bool Remove(Credential item)
        {
            return this.credentials.Remove(item);
        }

        #endregion

        #region Implementation of IEnumerable<Credential>

        /// <summary>
        /// Enumerates the inner collection directly, so changes during enumeration follow its
        /// rules.
        /// </summary>
        public IEnumerator<Credential> GetEnumerator()
        {
            return this.credentials.GetEnumerator();
        }

        #endregion

        #region Implementation of IEnumerable

        /// <summary>
        /// Non-generic enumeration returns the same inner enumerator as the generic one.
        /// </summary>
        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.credentials.GetEnumerator();
        }

        #endregion
    }
}
