namespace ValteMex.Common
{
	/// <summary>
	/// IAutoReset interface.
	/// </summary>
	public interface IAutoReset
	{
		/// <summary>
		/// Reset AutoReset in consumer.
		/// </summary>
		void Reset();
	}
}
