using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework
{

    /// <summary>
    /// Represents the additional settings required for the inventory engine.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class InventorySettingsBase
    {
    }
}
