/*
 * Wraps a GuestStateType value and converts it to and from the fixed strings stored for a guest's
 * state. The string constructor maps each of the six constants to its enum member and anything
 * else to Unknown, and GetDatabaseValue maps back the other way. Equality and hashing use
 * StateType alone, so two separate instances holding the same state compare equal.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.SerializableRawStructures;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "GuestState", Namespace = VICommonContracts.NAMESPACE)]
    public class GuestState
    {
        /// <summary>
        /// Matching against these constants is an ordinal, case-sensitive string switch, so
        /// "Running" does not match VM_GUEST_RUNNING and yields Unknown.
        /// </summary>
        public const string VM_GUEST_NOTRUNNING = "notRunning";
        public const string VM_GUEST_RESETTING = "resetting";
        public const string VM_GUEST_RUNNING = "running";
        public const string VM_GUEST_SHUTTINGDOWN = "shuttingDown";
        public const string VM_GUEST_STANDBY = "standby";
        public const string VM_GUEST_UNKNOWN = "unknown";

        [DataMember]
        public GuestStateType StateType { get; set; }

        public GuestState()
        {
            StateType = GuestStateType.Unknown;
        }

        public GuestState(string state)
        {
            // A null state matches no case and lands in default, giving Unknown, as does any
            // unlisted string.
            switch (state)
            {
                case VM_GUEST_UNKNOWN:
                    StateType = GuestStateType.Unknown;
                    break;

                case VM_GUEST_RUNNING:
                    StateType = GuestStateType.Running;
                    break;

                case VM_GUEST_RESETTING:
                    StateType = GuestStateType.Resetting;
                    break;

                case VM_GUEST_STANDBY:
                    StateType = GuestStateType.Standby;
                    break;

                case VM_GUEST_SHUTTINGDOWN:
                    StateType = GuestStateType.ShuttingDown;
                    break;

                case VM_GUEST_NOTRUNNING:
                    StateType = GuestStateType.NotRunning;
                    break;

                default:
                    StateType = GuestStateType.Unknown;
                    break;
            }
        }

        public GuestState(GuestStateType state)
        {
            StateType = state;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // An object of another type fails the as-cast and returns false rather than throwing.
            var guestState = obj as GuestState;
            return guestState != null && StateType == guestState.StateType;
        }

        public bool Equals(GuestState other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The static object.Equals boxes both enum values and compares them by value, giving
            // the same answer as the override above.
            return Equals(other.StateType, StateType);
        }

        public override int GetHashCode()
        {
            return StateType.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("GuestState: {0}", StateType);
        }

        /// <summary>
        /// Round trip: new GuestState("standby").GetDatabaseValue() returns "standby", but an
        /// unrecognized input such as "paused" comes back as "unknown", so the original text is not
        /// kept.
        /// </summary>
        public string GetDatabaseValue()
        {
            switch (StateType)
            {
                case GuestStateType.Unknown:
                    return VM_GUEST_UNKNOWN;

                case GuestStateType.Running:
                    return VM_GUEST_RUNNING;

                case GuestStateType.Resetting:
                    return VM_GUEST_RESETTING;

                case GuestStateType.NotRunning:
                    return VM_GUEST_NOTRUNNING;

                case GuestStateType.ShuttingDown:
                    return VM_GUEST_SHUTTINGDOWN;

                case GuestStateType.Standby:
                    return VM_GUEST_STANDBY;

                default:
                    return VM_GUEST_UNKNOWN;
            }
        }
    }
}
