/*
 * Writes journal entries for one job or a batch sharing timestamp, action and user, and deletes
 * entries older than a threshold.
 */
using System;

namespace ValteMex.JobEngine.Scheduling
{
    internal interface IScheduledJobJournalDal
    {
        void AddJournalEntry(Guid jobId, DateTime timestamp, JournalAction action, string userName);

        void AddJournalEntries(Guid[] jobIds, DateTime timestamp, JournalAction action, string userName);

        void DeleteJournalEntries(DateTime threshold);
    }
}
