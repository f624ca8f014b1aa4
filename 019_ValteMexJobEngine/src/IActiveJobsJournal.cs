/*
 * Holds active jobs of type T by id, with lookup, membership tests and removal of several jobs at
 * once.
 */
using System;

namespace ValteMex.JobEngine
{
    public interface IActiveJobsJournal<T> where T : ActiveJobBase
    {
        void AddJob(T job);

        T FindJob(Guid jobId);

        bool ContainsJob(Guid jobId);

        bool TryFindJob(Guid jobId, out T job);

        void RemoveJobs(Guid[] jobIds);
    }
}
