using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework
{

    /// <summary>
    /// Represents the additional settings required for the inventory engine.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class InventoryPollerSettings : InventorySettingsBase
    {
        /// <summary>
        /// Sent poller settings
        /// </summary>
        [DataMember]
        public PollerSettingsBase PollerSettings { get; set; }

        /// <summary>
        /// PollerSettings starts out null. DataContractSerializer skips this constructor, so
        /// consumers must handle null either way.
        /// </summary>
        public InventoryPollerSettings()
        {
            PollerSettings = null;
        }
    }
}
