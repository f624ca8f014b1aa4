/*
 * Job execution engine keyed by job GUIDs: submit jobs with string configuration, cancel them,
 * read results as a string or stream, clean up results, list installed plugins and check for
 * requested termination.
 */
using System;
using System.IO;
using ValteMex.JobEngine.WorkerProcess;

namespace ValteMex.JobEngine.Engine
{
	internal interface ICrossDomainJobExecutionEngine
	{
		void Shutdown();
		void SubmitJob(Guid jobId, string jobConfiguration, string jobExecutionInfo);
		void CancelJob(Guid jobId);
		string GetJobResult(Guid[] jobId);
		Stream GetJobResultStream(Guid jobId);
		void CleanupJobResults(Guid[] jobIds);
		string GetInstalledPlugins();
		bool IsTerminationRequested();
	}
}
