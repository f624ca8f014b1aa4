/*
 * Wraps a virtual machine state as an enum value and translates between that value and the
 * lowercase state strings held in the constants. The string constructors map text to the enum, and
 * GetDatabaseValue maps back. Equality and hashing use only StateType, so two instances with the
 * same state compare equal regardless of how they were built.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class VirtualMachineState
	{
		/// <summary>
		/// The constructor matches these strings exactly, including case, and GetDatabaseValue
		/// returns them. Changing one constant therefore changes both directions of the mapping.
		/// </summary>
		public const string VM_POWEREDON = "poweredOn";
		public const string VM_POWEREDOFF = "poweredOff";
		public const string VM_SUSPENDED = "suspended";
		public const string VM_UNKNOWN = "unknown";
		public const string VM_PAUSED = "paused";
        public const string VM_STARTING = "starting";
        public const string VM_SNAPSHOTTING = "snapshotting";
        public const string VM_SAVING = "saving";
        public const string VM_STOPPING = "stopping";
        public const string VM_PAUSING = "pausing";
        public const string VM_RESUMING = "resuming";

        [DataMember]
        public VirtualMachineStateType StateType { get; set; }

        
		public VirtualMachineState()
		{
            StateType = VirtualMachineStateType.Unknown;
        }

		/// <summary>
		/// Any string outside the constants falls to default and takes defaultValue. This includes
		/// a different case such as "PoweredOn", and also null.
		/// </summary>
		public VirtualMachineState(string state, VirtualMachineStateType defaultValue)
		{
			switch (state)
			{
				case VM_UNKNOWN:
                    StateType = VirtualMachineStateType.Unknown;
					break;

				case VM_POWEREDOFF:
                    StateType = VirtualMachineStateType.PoweredOff;
					break;

				case VM_POWEREDON:
                    StateType = VirtualMachineStateType.PoweredOn;
					break;

				case VM_SUSPENDED:
                    StateType = VirtualMachineStateType.Suspended;
					break;

				case VM_PAUSED:
                    StateType = VirtualMachineStateType.Paused;
					break;

                case VM_STARTING:
                    StateType = VirtualMachineStateType.Starting;
                    break;

                case VM_SNAPSHOTTING:
                    StateType = VirtualMachineStateType.Snapshotting;
                    break;

                case VM_SAVING:
                    StateType = VirtualMachineStateType.Saving;
                    break;

                case VM_STOPPING:
                    StateType = VirtualMachineStateType.Stopping;
                    break;

                case VM_PAUSING:
                    StateType = VirtualMachineStateType.Pausing;
                    break;

                case VM_RESUMING:
                    StateType = VirtualMachineStateType.Resuming;
                    break;

                default:
					StateType = defaultValue;
					break;
			}
		}
        

        /// <summary>
        /// Uses the same mapping with Unknown as the fallback, so "poweredOn" gives PoweredOn and
        /// "running" gives Unknown.
        /// </summary>
        public VirtualMachineState(string state)
			: this(state, VirtualMachineStateType.Unknown)
		{
		}

		public VirtualMachineState(VirtualMachineStateType state)
		{
            StateType = state;
		}
        
		/// <summary>
		/// Accepts any object that casts to VirtualMachineState, including subclasses, and compares
		/// only StateType.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) { return false; }
			var cast = obj as VirtualMachineState;
			if (cast == null) { return false; }
            return StateType == cast.StateType;
        }

		/// <summary>
		/// Compares through object.Equals on the two enum values, which boxes them and returns true
		/// when they hold the same value.
		/// </summary>
		public bool Equals(VirtualMachineState other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
            return Equals(other.StateType, StateType);
		}

		/// <summary>
		/// Hashes StateType alone, which keeps hash codes consistent with both Equals methods.
		/// </summary>
		public override int GetHashCode()
		{
            return StateType.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("VirtualMachineState: {0}", StateType);
		}
        
		/// <summary>
		/// Inverse of the string constructor: new
		/// VirtualMachineState("suspended").GetDatabaseValue() returns "suspended". Unknown, and
		/// any enum value without a case, return "unknown".
		/// </summary>
		public string GetDatabaseValue()
		{
			switch(StateType)
			{
				case VirtualMachineStateType.PoweredOff: return VM_POWEREDOFF;
				case VirtualMachineStateType.PoweredOn: return VM_POWEREDON;
				case VirtualMachineStateType.Suspended: return VM_SUSPENDED;
				case VirtualMachineStateType.Paused: return VM_PAUSED;
				case VirtualMachineStateType.Starting: return VM_STARTING;
				case VirtualMachineStateType.Snapshotting: return VM_SNAPSHOTTING;
				case VirtualMachineStateType.Saving: return VM_SAVING;
				case VirtualMachineStateType.Stopping: return VM_STOPPING;
				case VirtualMachineStateType.Pausing: return VM_PAUSING;
				case VirtualMachineStateType.Resuming: return VM_RESUMING;
				default: return VM_UNKNOWN;
			}
		}
		
	}
}
