namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Runtime.Serialization;

    using ValteMex.Common.IO;

    /// <summary>
    /// Represents result of discovery process
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveryResultBase
    {
        /// <summary>
        /// Excluded from binary serialization and, having no DataMember, from the data contract as
        /// well, so Copy and any serialized transfer return an empty Guid here.
        /// </summary>
        [NonSerialized]
        private Guid batchID;

        /// <summary>
        /// Gets or sets profile id
        /// </summary>
        [DataMember]
        public int ProfileID { get; set; }

        /// <summary>
        /// Gets or sets engine id for which discovery was executed
        /// </summary>
        [DataMember]
        public int EngineId { get; set; }

        /// <summary>
        /// Gets or sets whether duplicated nodes should be synchronized with other polling engines
        /// </summary>
        [DataMember]
        public bool DuplicateNodesFromOtherPollingEngines { get; set; }

        /// <summary>
        /// A collection of results for each plugin
        /// </summary>
        [DataMember]
        public DiscoveryPluginItems<DiscoveryPluginResultBase> PluginResults 
        { 
            // Set only by the constructor; callers add to this collection rather than replacing
            // it.
            get; 
            private set; 
        }

        /// <summary>
        /// Gets or sets BatchID used to identify the batch of imported nodes
        /// </summary>
        public Guid BatchID
        {
            get
            {
                return this.batchID;
            }

            set
            {
                this.batchID = value;
            }
        }

        /// <summary>
        /// Gets plugin result of specified type
        /// </summary>
        /// <typeparam name="T">The result type</typeparam>
        /// <returns>required type or default value for the type</returns>
        public T GetPluginResultOfType<T>() where T : DiscoveryPluginResultBase
        {
            // Returns the first result that is a T, so a derived result type can satisfy a request
            // for its base type; when several match, the order of PluginResults decides.
            foreach (var plugintController in this.PluginResults)
            {
                if (plugintController is T)
                {
                    return (T)plugintController;
                }
            }

            // Null when no plugin result matches, since T is always a reference type.
            return default(T);
        }

        /// <summary>
        /// Creates an instance of the DiscoveryResultBase class
        /// </summary>
        public DiscoveryResultBase()
        {
            this.EngineId = 0;
            this.PluginResults = new DiscoveryPluginItems<DiscoveryPluginResultBase>();
        }

        /// <summary>
        /// Creates a deep copy of current instance
        /// </summary>
        /// <returns>deep copied instance</returns>
        public DiscoveryResultBase Copy()
        {
            // Uses the runtime type so that members of a derived result class survive the round
            // trip; only DataMember members are copied, so BatchID comes back empty.
            var ser = new DataContractSerializer(this.GetType());
            using (var ms = new DynamicStream())
            {
                ser.WriteObject(ms, this);
                // Rewind after writing, or ReadObject would start at the end of the stream and
                // fail.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return ser.ReadObject(ms) as DiscoveryResultBase;
            }
        }
    }
}
