/*
 * The current value, the first-assignment flag and InitialValue are all data members, so a
 * deserialized tracker still compares against the original first value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Synchronization
{
    /// <summary>
    /// Keeps the first value assigned next to the current one.
    /// </summary>
    [DataContract(Name = "ChangeTracker{0}", Namespace = Strings.VirtualizationServiceNamespace)]
    public class ChangeTracker<T>
    {
        [DataMember]
        private T _value;

        [DataMember]
        private bool _initialized;

        [DataMember]
        public T InitialValue { get; private set; }

        public T Value
        {
            get { return _value; }
            set
            {
                // The flag, not a null check, marks the first assignment, so a first value of null
                // or default is still kept.
                if (!_initialized)
                {
                    InitialValue = value;
                    _initialized = true;
                }
                _value = value;
            }
        }

        public bool HasChanged
        {
            // Setting 5, then 7, then 5 reports no change, since only the first and current values
            // are compared.
            get { return !EqualityComparer<T>.Default.Equals(InitialValue, _value); }
        }
    }
}
