namespace ValteMex.VIM.Common.Helpers
{
	/// <summary>
	/// Contains all supported methods for write to events.
	/// </summary>
	public interface IOrionEvent
	{
		/// <summary>
		/// Write new event.
		/// </summary>
		void WriteEvent(string eventMessage, int eventType);

		/// <summary>
		/// Write new event.
		/// </summary>
		void WriteEvent(string eventMessage, int eventType, int nodeID, int netObjectId);

		/// <summary>
		/// Write new event.
		/// </summary>
		void WriteEvent(string eventMessage, int eventType, int nodeID, string netObjectType, string netObjectValue);

		/// <summary>
		/// Write new event.
		/// </summary>
		void WriteEvent(string eventMessage, int eventType, int nodeID, int netObjectId, string netObjectType);
	}
}
