/*
 * Wraps a HostStateType value and converts it to and from the strings stored for a host's power
 * state. Unlike the guest counterpart, the string constructor lets the caller choose the state
 * used for unrecognized input, and the one-argument form picks Unknown. Equality and hashing
 * depend only on StateType.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.SerializableRawStructures;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "HostState", Namespace = VICommonContracts.NAMESPACE)]
    public class HostState
    {
        public const string HOST_POWEREDON = "poweredOn";
        public const string HOST_POWEREDOFF = "poweredOff";
        /// <summary>
        /// The comparison is case-sensitive, so "standby" in lower case does not match "standBy"
        /// and falls through to the caller's default.
        /// </summary>
        public const string HOST_STANDBY = "standBy";
        public const string HOST_UNKNOWN = "unknown";

        [DataMember]
        public HostStateType StateType { get; set; }

        public HostState()
        {
            StateType = HostStateType.Unknown;
        }

        public HostState(string state, HostStateType defaultValue)
        {
            switch (state)
            {
                case HOST_UNKNOWN:
                    StateType = HostStateType.Unknown;
                    break;

                case HOST_POWEREDOFF:
                    StateType = HostStateType.PoweredOff;
                    break;

                case HOST_POWEREDON:
                    StateType = HostStateType.PoweredOn;
                    break;

                case HOST_STANDBY:
                    StateType = HostStateType.StandBy;
                    break;

                // Null and any unlisted text reach here; for example new HostState("maintenance",
                // HostStateType.PoweredOff) yields PoweredOff, while the single-argument
                // constructor would yield Unknown.
                default:
                    StateType = defaultValue;
                    break;
            }
        }

        public HostState(string state) : this(state, HostStateType.Unknown)
        { }

        public HostState(HostStateType state)
        {
            StateType = state;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var hostState = obj as HostState;
            return hostState != null && StateType == hostState.StateType;
        }

        public bool Equals(HostState other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.StateType, StateType);
        }

        public override int GetHashCode()
        {
            return StateType.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("HostState: {0}", StateType);
        }

        /// <summary>
        /// Unknown and any enum value without a named case both come back as "unknown", so a
        /// default chosen in the constructor round-trips only if it is one of the three named
        /// states.
        /// </summary>
        public string GetDatabaseValue()
        {
            switch (StateType)
            {
                case HostStateType.PoweredOff:
                    return HOST_POWEREDOFF;

                case HostStateType.PoweredOn:
                    return HOST_POWEREDON;

                case HostStateType.StandBy:
                    return HOST_STANDBY;

                default:
                    return HOST_UNKNOWN;
            }
        }
    }
}
