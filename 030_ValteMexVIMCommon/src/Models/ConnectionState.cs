/*
 * Wraps a single ConnectionStateType, built by default as Unknown, from a camel-case state string,
 * or directly from the enum. Equality and the hash code depend only on StateType, so two instances
 * with the same state compare equal and hash alike.
 */
namespace ValteMex.VIM.Common.Models
{
	public class ConnectionState
	{
		public ConnectionStateType StateType { get; set; }

        public ConnectionState()
        {
            this.StateType = ConnectionStateType.Unknown;
        }

        public ConnectionState(string state)
        {
            // Matching is exact and case-sensitive, so "Connected" or a null string falls through
            // to default and becomes Unknown.
            switch (state)
            {
                case "unknown":
                    this.StateType = ConnectionStateType.Unknown;
                    break;
                case "connected":
                    this.StateType = ConnectionStateType.Connected;
                    break;
                case "disconnected":
                    this.StateType = ConnectionStateType.Disconnected;
                    break;
                case "notResponding":
                    this.StateType = ConnectionStateType.NotResponding;
                    break;
                case "poweredOn":
                    this.StateType = ConnectionStateType.PoweredOn;
                    break;
                case "poweredOff":
                    this.StateType = ConnectionStateType.PoweredOff;
                    break;
                case "standby":
                    this.StateType = ConnectionStateType.Standby;
                    break;
                default:
                    this.StateType = ConnectionStateType.Unknown;
                    break;
            }
        }

		public ConnectionState(ConnectionStateType state)
		{
			StateType = state;
		}

		#region Equality

		/// <summary>
		/// Any ConnectionState, subclasses included, with the same StateType is equal; null and
		/// other types give false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			var connectionState = obj as ConnectionState;
			if (connectionState == null)
				return false;

			return StateType == connectionState.StateType;
		}

		/// <summary>
		/// This overload is picked when the argument is statically a ConnectionState; the reference
		/// check is only a shortcut and gives the same result as the object overload.
		/// </summary>
		public bool Equals(ConnectionState other)
		{
			if (other == null)
				return false;

			if (ReferenceEquals(this, other)) 
				return true;

			// The static object.Equals boxes both enum values and compares them by value.
			return Equals(other.StateType, StateType);
		}

		public override int GetHashCode()
		{
			// Uses the same single field as both Equals methods, which keeps hashing consistent
			// with equality.
			return StateType.GetHashCode();
		}

		public override string ToString()
		{
			// For example, Connected gives "ConnectionState: Connected".
			return string.Format("ConnectionState: {0}", StateType);
		}

		#endregion
	}
}
