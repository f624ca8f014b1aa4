/*
 * Router executor contract in which adding, updating and removing a job and deleting its result
 * each come in sync and async forms. Each form takes a callback to run after the change.
 */
using System;
using System.Threading.Tasks;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Scheduling;

namespace ValteMex.JobEngine.Routing
{
	internal interface IRouterExecutor : IJobScheduler, IJobSchedulerAsyncInternal
	{
		Guid AddJob(ScheduledJob jobConfiguration, Action<Guid> afterAddAction);
		Task<Guid> AddJobAsync(ScheduledJob jobConfiguration, Action<Guid> afterAddAction);

		/// <summary>
		/// Only update also takes a failure callback; the async form types it as Func&lt;Task&gt;
		/// so the handler can be awaited.
		/// </summary>
		void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately, Action afterUpdateAction, Action failedUpdateAction);
		Task UpdateJobAsync(Guid jobId, ScheduledJob job, bool executeImmediately, Action afterUpdateAction, Func<Task> failedUpdateAction);

		void RemoveJob(Guid jobId, Action afterRemoveAction);
		Task RemoveJobAsync(Guid jobId, Action afterRemoveAction);

		void DeleteJobResult(Guid jobId, Action afterDeleteAction);
		Task DeleteJobResultAsync(Guid jobId, Action afterDeleteAction);
	}
}
