namespace ValteMex.VIM.Common.Enums
{
	/// <summary>
	/// Values are implicit from 0 in declaration order, so new members go at the end to keep the
	/// numbers of existing ones.
	/// </summary>
	public enum ViewType
	{
		/// <summary>
		/// Summary view.
		/// </summary>
		Summary,

		/// <summary>
		/// VCenter-specific view.
		/// </summary>
		vCenter,

		/// <summary>
		/// Datacenter-specific view.
		/// </summary>
		DataCenter,

		/// <summary>
		/// Cluster-specific view.
		/// </summary>
		Cluster,

		/// <summary>
		/// ESX Host-specific view.
		/// </summary>
		Host,

		/// <summary>
		/// Guest-specific view.
		/// </summary>
		Guest,

		/// <summary>
		/// VIM self-monitoring specific view.
		/// </summary>
		NotVIMObject,

		/// <summary>
		/// Datastore-specific view
		/// </summary>
		VManDatastore
	}
}
