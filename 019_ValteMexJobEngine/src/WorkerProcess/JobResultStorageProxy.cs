using System;
using System.IO;
using ValteMex.JobEngine.Streaming;

namespace ValteMex.JobEngine.WorkerProcess
{
	/// <summary>
	/// Hosts a remote <see cref="IInternalJobResultStorageService"/> with a local <see cref="IJobResultStorage"/> interface.
	/// </summary>
	internal class JobResultStorageProxy : IJobResultStorage
	{
		IInternalJobResultStorageService remoteNamedStreamSet;

		/// <summary>
		/// Maintains a remote <paramref name="remoteNamedStreamSet"/>, and provides it's result storage services on this agent.
		/// </summary>
		/// <param name="remoteNamedStreamSet">The remote interface</param>
		public JobResultStorageProxy(IInternalJobResultStorageService remoteNamedStreamSet)
		{
			if(remoteNamedStreamSet == null)
				throw new ArgumentNullException("remoteNamedStreamSet");

			this.remoteNamedStreamSet = remoteNamedStreamSet;
		}

		#region IJobResultStorage Members

		public Stream CreateStream(string streamName)
		{
			if(streamName == null)
				throw new ArgumentNullException("streamName");
			
			// Use a remotely provided method for JobResult storage
			Stream stream = this.remoteNamedStreamSet.CreateStream(streamName);
			// Buffering cuts down the number of remote write calls; the caller must flush or
			// dispose, or buffered data is lost.
			return new BufferedStream(stream);
		}

		#endregion
	}
}
