/*
 * Async scheduler operations covering adding, removing one or many, updating and clearing by
 * product namespace jobs, plus the public key, job enumeration, named result streams, result
 * deletion and cancellation.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace ValteMex.JobEngine.Scheduling
{
	public interface IJobSchedulerAsyncInternal
	{
		Task<Guid> AddJobAsync(ScheduledJob jobConfiguration);
		Task RemoveJobAsync(Guid jobId);
		Task RemoveJobsAsync(Guid[] jobIds);
		Task UpdateJobAsync(Guid jobId, ScheduledJob job, bool executeImmediately);
		Task ClearAsync(string productNamespace);

		Task<string> GetPublicKeyAsync();
		Task<ScheduledJobInfo[]> EnumerateScheduledJobsAsync();

		Task<Stream> GetJobResultStreamAsync(Guid jobId, string streamName);
		Task DeleteJobResultAsync(Guid jobId);

		Task CancelJobAsync(Guid jobId);
	}
}
