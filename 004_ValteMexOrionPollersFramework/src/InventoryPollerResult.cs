/*
 * Inventory result that reports whether a poller is supported on a node. A new instance starts
 * unsupported, with the Unknown outcome set by the base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework
{

    /// <summary>
    /// Represents the result of an inventory. 
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class InventoryPollerResult : InventoryResultBase
    {
        /// <summary>
        /// Indicates, whether an Poller is supported on node.
        /// </summary>
        [DataMember]
        public bool IsSupported
        {
            get;
            set;
        }


        public InventoryPollerResult()
        {
            IsSupported = false;
        }
        /// <summary>
        /// Both shared results carry Outcome Success and differ only in IsSupported. Each is a
        /// single static instance with settable properties, so a change to either is seen by every
        /// holder.
        /// </summary>
        public static readonly InventoryPollerResult SupportedResult = new InventoryPollerResult()
        {
            IsSupported = true,
            Outcome = ResultState.Success
        };

        public static readonly InventoryPollerResult NotSupportedResult = new InventoryPollerResult()
        {
            IsSupported = false,
            Outcome = ResultState.Success
        };
    }
}
