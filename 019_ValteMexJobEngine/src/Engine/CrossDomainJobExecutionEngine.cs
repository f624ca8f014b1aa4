/*
 * Lets a job execution engine be called across application domains: the class derives from
 * MarshalByRefObject, and its methods accept and return jobs, execution info, results and plugin
 * lists as XML strings. SerializationHelper converts these strings on this side, and every call is
 * then forwarded unchanged to the wrapped IJobExecutionEngine.
 */
using System;
using System.IO;

using ValteMex.JobEngine.ServiceProcess;
using ValteMex.JobEngine.Serialization;

namespace ValteMex.JobEngine.Engine
{
	internal class CrossDomainJobExecutionEngine : MarshalByRefObject, ICrossDomainJobExecutionEngine
	{
		private readonly IJobExecutionEngine engine;

		public CrossDomainJobExecutionEngine(int maxConcurrentJobs, string workerSession, ServiceOperationMode operationMode)
			: this(maxConcurrentJobs, workerSession, operationMode, null)
		{
		}

		/// <summary>
		/// When no engine is supplied, a JobExecutionService is built from the job limit and worker
		/// session; operationMode is accepted but not used here.
		/// </summary>
		internal CrossDomainJobExecutionEngine(int maxConcurrentJobs, string workerSession,
			ServiceOperationMode operationMode, IJobExecutionEngine executionEngine)
		{
			engine = (executionEngine ?? new JobExecutionService(maxConcurrentJobs, workerSession));
		}

		/// <summary>
		/// Returning null gives the remote object an infinite lease, so the proxy stays valid for
		/// as long as the other domain holds it.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void Shutdown()
		{
			engine.Shutdown();
		}

		/// <summary>
		/// Both XML strings are turned into typed objects here, so the wrapped engine never handles
		/// the serialized form.
		/// </summary>
		public void SubmitJob(Guid jobId, String jobConfiguration, String jobExecutionInfo)
		{
			engine.SubmitJob(jobId,
				SerializationHelper<JobDescription>.FromXml(jobConfiguration),
				SerializationHelper<JobExecutionInfo>.FromXml(jobExecutionInfo));
		}

		public void CancelJob(Guid jobId)
		{
			engine.CancelJob(jobId);
		}

		/// <summary>
		/// All requested results come back as one XML document containing an array.
		/// </summary>
		public string GetJobResult(Guid[] jobId)
		{
			JobResult[] result = engine.GetJobResult(jobId);
			return SerializationHelper<JobResult[]>.ToXmlString(result);
		}

		/// <summary>
		/// Stream itself derives from MarshalByRefObject, so a caller in another domain receives a
		/// proxy to this stream instead of a copy.
		/// </summary>
		public Stream GetJobResultStream(Guid jobId)
		{
			return engine.GetJobResultStream(jobId);
		}

		public void CleanupJobResults(Guid[] jobIds)
		{
			engine.CleanupJobResults(jobIds);
		}

		public string GetInstalledPlugins()
		{
			InstalledPlugin[] result = engine.GetInstalledPlugins();

			return SerializationHelper<InstalledPlugin[]>.ToXmlString(result);
		}

		public bool IsTerminationRequested()
		{
			return engine.IsTerminationRequested();
		}
	}
}
