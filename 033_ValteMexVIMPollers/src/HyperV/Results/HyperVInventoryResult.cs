/*
 * Hyper-V inventory result that adds a serialized list of IP address strings. The constructor
 * starts the list empty, so a new instance never holds null there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.VIM.Pollers.HyperV.Results
{
    [Serializable]
    [DataContract(Name = "HyperVInventoryResult", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class HyperVInventoryResult : InventoryPollerResult
    {
        public HyperVInventoryResult()
            : base()
        {
            IpAdresses = Enumerable.Empty<string>();
        }

        [DataMember]
        public IEnumerable<string> IpAdresses { get; set; }
    }
}
