namespace ValteMex.Common.Net
{
	/// <summary>
	/// Status based on the generic Up/Down indexes.
	/// </summary>
	public enum ObjectStatus
	{
		/// <summary>
		/// Handshaking, interface, object status.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Handshaking up, Interface/Object opertaionally up.
		/// </summary>
		Up = 1,
		/// <summary>
		/// Handshaking down, Interface/Object auto-sensed down.
		/// </summary>
		Down = 2,
		/// <summary>
		/// SNMP object specific 
		/// </summary>
		Warning = 3,
		/// <summary>
		/// (2)uh; Interface down, administratively
		/// </summary>
		Shutdown = 4,
		/// <summary>
		/// Testing.
		/// </summary>
		Testing = 5,
		/// <summary>
		/// (1)up; Interface down, awaiting signal. 
		/// </summary>
		Dormant = 6,
		/// <summary>
		/// Object does not exist.
		/// </summary>
		NotPresent = 7,
		/// <summary>
		/// (2)down; Interface down, waiting for lower layer interface to become operational.
		/// </summary>
		LowerLayerDown = 8,
		/// <summary>
		/// Interface/Object isn't at all
		/// </summary>
		Unmanaged = 9
	}
}
