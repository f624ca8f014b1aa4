/*
 * Base class for batch actions that keeps the IAction values as plain settable properties, so both
 * binary and data contract serialization carry them.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Batching.Contract.Models
{
    [Serializable]
    [DataContract(Name = "ActionBase", Namespace = "http://schemas.valtemex.com/2008/Batching")]
    public abstract class ActionBase : IAction
    {
        protected ActionBase()
        {
        }

        protected ActionBase(string type)
        {
            Type = type;
        }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public ActionStatus Status { get; set; }

        [DataMember]
        public TimeSpan Timeout { get; set; }

        [DataMember]
        public bool Optional { get; set; }

        /// <summary>
        /// Falls back to the Type string; a subclass can override it with more readable text.
        /// </summary>
        public virtual string Description
        {
            get { return Type; }
        }
    }
}
