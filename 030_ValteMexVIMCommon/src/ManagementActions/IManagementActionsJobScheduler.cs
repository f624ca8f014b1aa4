using System;

namespace ValteMex.VIM.Common.ManagementActions
{
	/// <summary>
	/// Scheduler that manages management action jobs.
	/// </summary>
	public interface IManagementActionsJobScheduler
	{
		/// <summary>
		/// Submits new job to transaction coodinator.
		/// </summary>
		/// <param name="action">Management action to execute under job.</param>
		/// <param name="userId">User identifier that executes management action.</param>
		/// <returns>Job identifier</returns>
		Guid ScheduleManagementJob(ManagementAction action, string userId);

		/// <summary>
		/// Resumes a job in transaction coordinator.
		/// </summary>
		/// <param name="action">Management action to execute under job.</param>
		/// <param name="userId">User identifier that executes management action.</param>
		/// <param name="jobId">Job to resume.</param>
		/// <returns>Job identifier of resumed job</returns>
		Guid ResumeManagementJob(ManagementAction action, string userId, string jobId);

		/// <summary>
		/// Cancels running management action - stop related TAS job.
		/// </summary>
		/// <param name="jobId">Job identifier to stop</param>
		void CancelAction(Guid jobId);
	}
}
