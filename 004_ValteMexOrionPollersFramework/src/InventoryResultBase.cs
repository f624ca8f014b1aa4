/*
 * Abstract serializable base for inventory results, holding an outcome and an optional error. Each
 * result starts as Unknown with no error.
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
    public abstract class InventoryResultBase
    {
        [DataMember]
        public ResultState Outcome { get; set; }

        /// <summary>
        /// Setting EmitDefaultValue to false leaves Error out of the serialized output while it is
        /// null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ResultError Error { get; set; }

        public InventoryResultBase()
        {
            Outcome = ResultState.Unknown;
            Error = null;
        }
    }
}
