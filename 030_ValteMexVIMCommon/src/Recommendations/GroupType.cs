/*
 * Recommendation grouping kinds, where Cluster is 0 and EsxHost is 1 implicitly.
 */
namespace ValteMex.VIM.Common.Recommendations
{
	public enum GroupType
	{
		Cluster,
		EsxHost
	}
}
