/*
 * Plain holder of five public fields about one node match, whose ToString writes all of them on
 * one line.
 */
namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    internal class DiscoveredNodeIdentityResultResult
    {
        public int? BestOrionNodeIdMatch;
        public bool AllowedToCreateNewNode;
        public bool SameNodeOnCurrentEngine;
        public bool SameNodeOnDifferentEngine;
        public bool SameNodeOnDifferentEngineByPhysicalMatch;

        public override string ToString()
        {
            // A null BestOrionNodeIdMatch prints as "not found", e.g. "BestMatch: not found,
            // CreateAllowed: True, ...".
            return string.Format(
                "BestMatch: {0}, CreateAllowed: {1}, SameOnCurrent: {2}, SameOnDifferent: {3}, SameOnDifferentPhys: {4}", 
                BestOrionNodeIdMatch != null ? BestOrionNodeIdMatch.Value.ToString() : "not found",
                AllowedToCreateNewNode, 
                SameNodeOnCurrentEngine,
                SameNodeOnDifferentEngine,
                SameNodeOnDifferentEngineByPhysicalMatch);
        }
    }
}
