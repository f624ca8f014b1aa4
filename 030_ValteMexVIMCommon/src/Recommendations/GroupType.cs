namespace ValteMex.VIM.Common.Recommendations
{
	/// <summary>
	/// Implicit values: Cluster = 0, EsxHost = 1, VCenter = 2.
	/// </summary>
	public enum GroupType
	{
		Cluster,
		EsxHost,
		VCenter
	}
}
