/*
 * Remembers result IDs for a fixed period so that repeat deliveries can be recognised. Each new ID
 * is stored with its own expiry time. AddAndCheckForDuplicate first purges expired IDs once the
 * cleanup deadline has passed, then either reports the ID as a duplicate or records it. Remove and
 * Reset forget one ID or all of them. Every change to the map goes through one lock.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.JobEngine.AgentSupport
{
    internal class RemoteResultsDeduplicator
    {
        private readonly object _syncRoot = new object();
        private readonly TimeSpan _expirationPeriod;
        private readonly TimeSpan _cleanupPeriod;
        private readonly Dictionary<Guid, DateTime> _seenResults = new Dictionary<Guid, DateTime>(); //<resultId, expirationTime>
        private readonly Func<DateTime> _dateTimeProvider;

        private DateTime _nextCleanup;

        public RemoteResultsDeduplicator(TimeSpan cleanupPeriod, TimeSpan expirationPeriod)
            : this(cleanupPeriod, expirationPeriod, () => DateTime.UtcNow)
        { }

        /// <summary>
        /// The clock is passed in so that expiry and cleanup follow a supplied time source; the
        /// public constructor uses UTC now.
        /// </summary>
        internal RemoteResultsDeduplicator(TimeSpan cleanupPeriod, TimeSpan expirationPeriod, Func<DateTime> dateTimeProvider)
        {
            if (cleanupPeriod <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("Deduplicator cleanup period can't be zero or less.");
            if (expirationPeriod <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("Deduplicator expiration period can't be zero or less.");

            _cleanupPeriod = cleanupPeriod;
            _expirationPeriod = expirationPeriod;
            _dateTimeProvider = dateTimeProvider;
            _nextCleanup = _dateTimeProvider() + _cleanupPeriod;
        }

        public bool AddAndCheckForDuplicate(Guid resultId)
        {
            // Cleanup is lazy: it runs only inside an add call, and at most once per cleanup
            // period. For example, with a 1-minute cleanup period and a 5-minute expiry, an ID
            // added at T counts as a duplicate until the first cleanup that runs at or after
            // T+5min.
            if (_nextCleanup <= _dateTimeProvider())
            {
                RemoveExpiredEntries();
            }

            lock (_syncRoot)
            {
                // A duplicate does not refresh its expiry; the time from its first sighting still
                // applies.
                if (_seenResults.ContainsKey(resultId))
                    return true;

                _seenResults[resultId] = _dateTimeProvider() + _expirationPeriod;
            }

            return false;
        }

        private void RemoveExpiredEntries()
        {
            lock (_syncRoot)
            {
                var expiredResults = new List<Guid>();
                var now = _dateTimeProvider();

                foreach (var seenResult in _seenResults)
                {
                    if (seenResult.Value <= now)
                    {
                        expiredResults.Add(seenResult.Key);
                    }
                }

                foreach (var expiredResult in expiredResults)
                {
                    _seenResults.Remove(expiredResult);
                }
                // The next deadline is counted from this cleanup, not from the previous deadline.
                _nextCleanup = now + _cleanupPeriod;
            }
        }

        /// <summary>
        /// Forgets a result that could not be handled, so that its next delivery is not a duplicate.
        /// </summary>
        public void Remove(Guid resultId)
        {
            lock (_syncRoot)
            {
                _seenResults.Remove(resultId);
            }
        }

        public void Reset()
        {
            lock (_syncRoot)
            {
                _seenResults.Clear();
                _nextCleanup = _dateTimeProvider() + _cleanupPeriod;
            }
        }
    }
}
