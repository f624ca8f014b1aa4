using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework
{

    /// <summary>
    /// Represents the result of an inventory. 
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class InventoryPollersResult : InventoryResultBase
    {
        /// <summary>
        /// Available poller types
        /// </summary>
        [DataMember]
        public List<string> PollerTypes
        {
            get;
            set;
        }

        /// <summary>
        /// New instances start with an empty list. A deserialized result holds whatever was sent,
        /// which can be null.
        /// </summary>
        public InventoryPollersResult()
        {
            PollerTypes = new List<string>();
        }
    }
}
