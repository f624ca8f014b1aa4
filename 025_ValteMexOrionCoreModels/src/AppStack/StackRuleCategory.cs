using System.Collections.Generic;
using System.Runtime;

namespace ValteMex.Orion.Core.Models.AppStack
{
    /// <summary>
    /// Category with all its queries
    /// </summary>
    public class StackRuleCategory
    {
        /// <summary>
        /// Pairs a category with the queries that belong to it. This type has no data contract
        /// attributes.
        /// </summary>
        public UiQueryCategory Category { get; set; }
        public IEnumerable<UiQueryItem> Queries { get; set; }
    }
}
