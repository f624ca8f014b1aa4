/*
 * Keeps active jobs in a dictionary keyed by their JobId. Every operation locks that dictionary,
 * so adds, lookups and removals made from different threads never interleave.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ValteMex.JobEngine
{
	public class ActiveJobsJournal<T> : IActiveJobsJournal<T> where T : ActiveJobBase
	{
		private Dictionary<Guid, T> jobs = new Dictionary<Guid, T>();

		public void AddJob(T job)
		{
			if (job == null) throw new ArgumentNullException("job");

			lock(this.jobs)
			{
				// Dictionary.Add throws on a JobId that is already present, so a job must be
				// removed before it can be added again.
				this.jobs.Add(job.JobId, job);
			}
		}

		public T FindJob(Guid jobId)
		{
			T job;
			lock (this.jobs)
			{
				// A missing id throws here. TryFindJob gives a caller the non-throwing lookup.
				if (!this.jobs.ContainsKey(jobId))
					throw new ArgumentException(
						string.Format(CultureInfo.InvariantCulture, "job {0} not found", jobId), "jodId");
				job = this.jobs[jobId];
			}

			return job;
		}

		public bool ContainsJob(Guid jobId)
		{
			bool found;
			lock (this.jobs)
			{
				found = this.jobs.ContainsKey(jobId);
			}
			return found;
		}

		public bool TryFindJob(Guid jobId, out T job)
		{
			lock (this.jobs)
			{
				if(!this.jobs.ContainsKey(jobId))
				{
					job = default(T);
					return false;
				}
			
				job = this.jobs[jobId];
			}

			return true;
		}

		public void RemoveJobs(Guid[] jobIds)
		{
			lock (this.jobs)
			{
				// Ids that are not present are skipped without error.
				Array.ForEach(jobIds, jobId => this.jobs.Remove(jobId));
			}
		}
	}
}
