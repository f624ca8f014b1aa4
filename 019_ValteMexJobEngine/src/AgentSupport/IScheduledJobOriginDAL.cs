/*
 * Disposable store mapping job GUIDs to origin address strings, with single and batch removal.
 */
using System;

namespace ValteMex.JobEngine.AgentSupport
{
	public interface IScheduledJobOriginDAL : IDisposable
	{
		void RegisterJobOrigin(Guid jobId, string originAddress);
		string GetJobOrigin(Guid jobId);
		void RemoveJobOrigin(Guid jobId);
		void RemoveJobsOrigin(Guid[] jobIds);
	}
}
