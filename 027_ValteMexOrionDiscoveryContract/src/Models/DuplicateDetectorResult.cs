/*
 * Carries the result of a duplicate-node check: a vote, whether the result is authoritative, and
 * candidate existing nodes. A vote above zero means duplicate; zero or below means not.
 * LookupBestMatch scans the candidates, optionally only those on one engine, and returns the
 * candidate with the highest match index, or null when none qualify.
 */
using System.Linq;
using System.Collections.Generic;

namespace ValteMex.Orion.Discovery.Contract.Models
{
    public class DuplicateDetectorResult
    {
        public bool IsAuthoritative { get; private set; }
        public int VoteResult { get; private set; }
        /// <summary>
        /// This can be replaced inside the assembly and may be null, which the lookups treat as
        /// having no candidates.
        /// </summary>
        public IEnumerable<DuplicateNodeInfo> DuplicateNodes { get; internal set; }

        public bool IsDuplicate
        {
            get { return VoteResult > 0; }
        }

        public bool IsNotDuplicate
        {
            get { return VoteResult <= 0; }
        }

        public DuplicateDetectorResult()
            : this(false, 0, Enumerable.Empty<DuplicateNodeInfo>())
        { }

        public DuplicateDetectorResult(bool isAuthoritative, int voteResult, IEnumerable<DuplicateNodeInfo> duplicates)
        {
            this.IsAuthoritative = isAuthoritative;
            this.VoteResult = voteResult;
            this.DuplicateNodes = duplicates;
        }

        public DuplicateNodeInfo? LookupBestMatch()
        {
            return this.LookupBestMatchInternal(null);
        }

        public DuplicateNodeInfo? LookupBestMatch(int engineID)
        {
            return this.LookupBestMatchInternal(engineID);
        }

        internal DuplicateNodeInfo? LookupBestMatchInternal(int? engineID)
        {
            if (this.DuplicateNodes == null)
                return null;

            DuplicateNodeInfo? bestMatch = null;
            foreach (var item in this.DuplicateNodes)
            {
                // Without an engine filter, every candidate competes.
                if (engineID != null && item.EngineID != engineID.Value)
                    continue;

                // Strict greater-than keeps the first of equal indexes. Example: indexes 3, 7 and
                // 7 on engine 1 give the first 7, and filtering on engine 2 gives null.
                if (bestMatch == null || bestMatch.Value.MatchIndex < item.MatchIndex)
                    bestMatch = item;
            }

            return bestMatch;
        }

        /// <summary>
        /// Holds the same values as the default constructor: not authoritative, vote 0 and no
        /// candidates.
        /// </summary>
        public static readonly DuplicateDetectorResult Unknown = new DuplicateDetectorResult(false, 0, Enumerable.Empty<DuplicateNodeInfo>());
    }

    public struct DuplicateNodeInfo
    {
        public int OrionNodeID;
        public int EngineID;
        public int MatchIndex;

        public override string ToString()
        {
            var result = string.Format("NodeID: {0}, EngineID: {1}, MatchIndex: {2}",
                                                     this.OrionNodeID, this.EngineID, this.MatchIndex);
            return result;
        }

        public DuplicateNodeInfo(int orionNodeID, int engineID, int matchIndex)
        {
            this.OrionNodeID = orionNodeID;
            this.EngineID = engineID;
            this.MatchIndex = matchIndex;
        }
    }
}
