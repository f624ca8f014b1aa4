/*
 * Forwards job, execution-engine, policy and result calls to a remote JobExecutionRouter through a
 * WCF channel proxy built once in the constructor. Most operations follow one pattern: log at
 * debug, run the call through RouterProxy.Invoke, and on failure pass the exception to
 * HandleStandardExceptions. That method either throws a JobEngineCommunicationException for
 * channel problems or returns so the original exception is rethrown unchanged. RemoveJobs also
 * absorbs timeouts, Suspend and Resume only log, and Connect and Abort do nothing. Disposal,
 * explicit or from the finalizer, closes the channel proxy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Xml;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Routing
{
	/// <summary>
	/// Job execution router proxy
	/// </summary>
	public class JobRouterWCFProxy : IJobExecutionRouterProxy, IJobScheduler, IDisposable
    {
        private static readonly Logging.Log log = new Logging.Log();


        /// <summary>
        /// Constructors a proxy for interfacing with a remote job execution router. Maintains a WCF channel to a JobExecutionRouter
        /// </summary>
        /// <param name="uri">The URI to the JobExecutionRouter</param>
        public JobRouterWCFProxy(Uri uri) 
		{
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

			RouterUri = uri;
            // The channel is created with username message credentials against the given URI, and
            // the proxy keeps it for the object's lifetime.
            RouterProxy = WCFUtils.ChannelProxy<IJobExecutionRouterProxy>.Create(MessageCredentialType.UserName, uri);
		}

		public Uri RouterUri { get; private set; }

		/// <summary>
		/// Settable within the assembly. Whatever proxy is assigned is the one used by every
		/// forwarded call and closed by Dispose.
		/// </summary>
		internal WCFUtils.IChannelProxy<IJobExecutionRouterProxy> RouterProxy { get; set; }

		public Guid AddJob(ScheduledJob jobConfiguration)
		{
			// Logging happens before the try, so a null jobConfiguration or Job throws here
			// without going through HandleStandardExceptions.
			log.DebugFormat("Add Job {0}", jobConfiguration.Job.JobNamespace);
			try
			{
                return RouterProxy.Invoke(n => n.AddJob(jobConfiguration));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				// Reached only when HandleStandardExceptions returns; this rethrows the original
				// exception with its stack trace intact.
				throw;
			}
		}

		public void RemoveJob(Guid jobId)
		{
            log.DebugFormat(CultureInfo.InvariantCulture, "Remove Job {0}", jobId);
			try
			{
				RouterProxy.Invoke(n => n.RemoveJob(jobId));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}


		public void RemoveJobs(Guid[] jobIds)
		{
			log.DebugFormat(CultureInfo.InvariantCulture, "Remove {0} jobs", jobIds.Length);
			
			try
			{
                RouterProxy.Invoke(n => n.RemoveJobs(jobIds));
			}
            catch (TimeoutException ex)
            {
                log.Warn("Timeout detected", ex);
            }
            catch (System.Exception ex)
            {
                    HandleStandardExceptions(ex);
                    throw;
				
			}
		}

		public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
		{
			log.DebugFormat(CultureInfo.InvariantCulture, "Update job {0}", jobId);
			try
			{
				RouterProxy.Invoke(n => n.UpdateJob(jobId, job, executeImmediately));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public void Clear(string productNamespace)
		{
			log.DebugFormat("Clear namespace {0}", productNamespace);
			try
			{
                RouterProxy.Invoke(n => n.Clear(productNamespace));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public string GetPublicKey()
		{
			try
			{
				return RouterProxy.Invoke(n => n.GetPublicKey());
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public ScheduledJobInfo[] EnumerateScheduledJobs()
		{
			log.Debug("Enumerate scheduled jobs");
			try
			{
                return RouterProxy.Invoke(n => n.EnumerateScheduledJobs());
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public void AddExecutionEngine(Uri executionEngineUri, bool enabled)
		{
			log.DebugFormat("Add execution engine uri: {0}", executionEngineUri);
			try
			{
				RouterProxy.Invoke(n => n.AddExecutionEngine(executionEngineUri, enabled));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public void RemoveExecutionEngine(Uri executionEngineUri)
		{
			log.DebugFormat("Remove execution engine {0}", executionEngineUri);
			try
			{
				RouterProxy.Invoke(n => n.RemoveExecutionEngine(executionEngineUri));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public IList<ExecutionEngineInfo> EnumerateExecutionEngines()
		{
			log.Debug("Enumerate execution engines");
			try
			{
                return RouterProxy.Invoke(n => n.EnumerateExecutionEngines());
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public void SuspendExecutionEngine(Uri executionEngineUri)
		{
			// Does not contact the router; the call only writes a debug message, as does
			// ResumeExecutionEngine.
			log.Debug("sespend engine not supported");
		}

		public void ResumeExecutionEngine(Uri executionEngineUri)
		{
			log.Debug("resume execution engine not supported");
		}

		public bool ExecutionEngineExists(Uri executionEngineUri)
		{
			log.DebugFormat("check if execution engine exist {0}", executionEngineUri);
			try
			{
				return RouterProxy.Invoke(n => n.ExecutionEngineExists(executionEngineUri));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public void AddPolicy(XmlElement policy)
		{
			log.Debug("add policy");
			try
			{
				RouterProxy.Invoke(n => n.AddPolicy(policy));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public void RemovePolicy(string policyId)
		{
			log.Debug("Remove policy");
			try
			{
				RouterProxy.Invoke(n => n.RemovePolicy(policyId));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public void UpdatePolicy(XmlElement policy)
		{
			log.Debug("Update policy");
			try
			{
				RouterProxy.Invoke(n => n.UpdatePolicy(policy));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public IList<XmlElement> EnumeratePolicies()
		{
			log.Debug("Enumerate policies");
			try
			{
                return RouterProxy.Invoke(n => n.EnumeratePolicies());
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public bool PolicyExists(string policyId)
		{
			log.Debug("Policy exists");
			try
			{
				return RouterProxy.Invoke(n => n.PolicyExists(policyId));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public Stream GetJobResultStream(Guid jobId, string streamName)
		{
			log.DebugFormat(CultureInfo.InvariantCulture, "Get job result stream {0}", jobId);
			try
			{
				return RouterProxy.Invoke(n => n.GetJobResultStream(jobId, streamName));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public void DeleteJobResult(Guid jobId)
		{
			log.DebugFormat(CultureInfo.InvariantCulture, "Delete job result {0}", jobId);
			try
			{
				RouterProxy.Invoke(n => n.DeleteJobResult(jobId));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		public void CancelJob(Guid jobId)
		{
			log.DebugFormat(CultureInfo.InvariantCulture, "Cancel job {0}", jobId);
			try
			{
				RouterProxy.Invoke(n => n.CancelJob(jobId));
			}
			catch (Exception ex)
			{
				HandleStandardExceptions(ex);
				throw;
			}
		}

		private static void HandleStandardExceptions(Exception ex)
		{
            // FaultException derives from CommunicationException, so it must be tested first.
            // Otherwise service-reported faults would be wrapped as communication failures by the
            // next check.
            if (ex is System.ServiceModel.FaultException)
            {
				return; // not a communication problem.
            }

			// Faulted, aborted and protocol exceptions all derive from CommunicationException;
			// InvalidOperationException also covers ObjectDisposedException from a closed channel.
			// In effect, any CommunicationException or InvalidOperationException is converted.
			if (ex is System.ServiceModel.CommunicationObjectFaultedException ||
				ex is System.ServiceModel.CommunicationObjectAbortedException || // faulted, aborted, unavailable
				ex is System.ServiceModel.ProtocolException || // bad credentials
				ex is System.InvalidOperationException || ex is System.ServiceModel.CommunicationException) // closed => hard to differentiate from other programming errors
			{
				log.ErrorFormat("Rethrowing standard exception: {0}", ex.Message);
				// The replacement exception is built from the original's stack trace text only,
				// and throwing here stops the caller's own rethrow.
				throw new JobEngineCommunicationException(ex.StackTrace);
			}

			// other exceptions are from unexpeced events and should be rethrown.
		}

        /// <summary>
        /// Connection is handled by the channel proxy, so Connect and Abort have nothing to do.
        /// </summary>
        public void Connect()
        {
        }

        public void Abort()
        {
        }

        Uri IJobExecutionRouterProxy.RouterUri()
        {
            return RouterUri;
        }

        public bool IsRemote()
        {
            // Always true for this proxy, since every forwarded call goes over WCF.
            return true;
        }

        ~JobRouterWCFProxy() 
		{
            Dispose(false);
		}

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is suppressed, so Close is not triggered a
            // second time by garbage collection.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
               // Close runs in both the explicit and the finalizer path, because the flag is not
               // checked.
               if (RouterProxy != null)
               {
                   RouterProxy.Close();
               }
        }
    }
}
