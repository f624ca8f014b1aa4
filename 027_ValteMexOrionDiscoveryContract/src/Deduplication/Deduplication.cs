/*
 * Represents the outcome of comparing two discovered endpoints as a three-state result with an
 * optional reason, and turns plain delegates into IDuplicateDetector instances.
 * FuncDuplicateDetector stores a comparer and a priority, and IsDuplicate passes the target and
 * source straight to that comparer and returns its result unchanged. Comparers that yield only
 * bool? are wrapped so their result carries a null reason.
 */
namespace ValteMex.Orion.Discovery.Contract.Deduplication {
    using System;
    using Interfaces;
    using ValteMex.Orion.Core.Models.DiscoveredObjects;

    public sealed class DuplicateTestResult
    {
        /// <summary>
        /// Shared instances that carry no reason: Unknown holds a null Result, Duplicate holds true
        /// and NotDuplicate holds false, so a null Result is the third state besides true and
        /// false.
        /// </summary>
        public static readonly DuplicateTestResult Unknown = new DuplicateTestResult(null);
        public static readonly DuplicateTestResult Duplicate = new DuplicateTestResult(true);
        public static readonly DuplicateTestResult NotDuplicate = new DuplicateTestResult(false);
        public readonly bool? Result;
        public readonly string Reason;

        /// <summary>
        /// Unlike the shared Duplicate instance, this stores the given reason with a true Result.
        /// </summary>
        public static DuplicateTestResult FoundDuplicate(string reason)
        {
            return new DuplicateTestResult(true, reason);
        }

        public static DuplicateTestResult FoundNotDuplicate(string reason = null)
        {
            return new DuplicateTestResult(false, reason);
        }

        public DuplicateTestResult(bool? result, string reason)
        {
            Result = result;
            Reason = reason;
        }

        public DuplicateTestResult(bool? result) : this(result, null)
        {
        }
    }

    public class FuncDuplicateDetector : IDuplicateDetector
    {
        private readonly Func<DiscoveredEndpoint, DiscoveredEndpoint, DuplicateTestResult> comparer;
        private readonly int priority;

        /// <summary>
        /// The overloads that take no priority pass 0 here.
        /// </summary>
        public FuncDuplicateDetector(Func<DiscoveredEndpoint, DiscoveredEndpoint, DuplicateTestResult> comparer,
            int priority) {
            this.comparer = comparer;
            this.priority = priority;
        }

        public FuncDuplicateDetector(Func<DiscoveredEndpoint, DiscoveredEndpoint, DuplicateTestResult> comparer)
            : this(comparer, 0) {
        }

        public FuncDuplicateDetector(Func<DiscoveredEndpoint, DiscoveredEndpoint, bool?> comparer, int priority)
            : this(TestWithoutReason(comparer), priority) {
        }

        public FuncDuplicateDetector(Func<DiscoveredEndpoint, DiscoveredEndpoint, bool?> comparer)
            : this(TestWithoutReason(comparer), 0) {
        }

        /// <summary>
        /// Wraps a bool? comparer; for example, a comparer returning true becomes a new
        /// DuplicateTestResult with Result true and Reason null, built on each call rather than
        /// taken from the shared instances.
        /// </summary>
        private static Func<DiscoveredEndpoint, DiscoveredEndpoint, DuplicateTestResult>
            TestWithoutReason(Func<DiscoveredEndpoint, DiscoveredEndpoint, bool?> testFce) {
            return (first, second) => new DuplicateTestResult(testFce(first, second));
        }

        public DuplicateTestResult IsDuplicate(DiscoveredEndpoint target, DiscoveredEndpoint source) {
            return this.comparer(target, source);
        }

        public int Priority => this.priority;
    }
}
