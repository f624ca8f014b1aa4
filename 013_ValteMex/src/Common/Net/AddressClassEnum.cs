namespace ValteMex.Common.Net
{
	#region Enums
	/// <summary>
	/// Enumerates address classes.
	/// </summary>
	public enum AddressClassEnum
	{
		/// <summary>
		/// Values count up from zero and are not the address leading bits.
		/// </summary>
		ClassA = 0x00,
		ClassB = 0x01,
		ClassC = 0x02,
		ClassD = 0x03,
		ClassE = 0x04,
		ClassUnknown = 0x05,
	}
	#endregion
}
