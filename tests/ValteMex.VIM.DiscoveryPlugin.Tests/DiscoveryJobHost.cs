/*
 * Runs one discovery job on the calling thread and turns what it wrote back into a discovery
 * result. The constructor wraps the XML-serialized description in a job description that names the
 * discovery job type. Run executes the job against this object, then reads the single in-memory
 * buffer only after Execute has returned. GetHostService answers every request with this object,
 * so only the four interfaces it implements can be asked for; any other type throws
 * InvalidCastException.
 */
using System.IO;
using System.Text;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Streaming;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Job;

namespace ValteMex.VIM.DiscoveryPlugin.Tests
{
    /// <summary>
    /// The job engine's part for one discovery job run in this process: hands the job its description and keeps the
    /// result stream it writes.
    /// </summary>
    public sealed class DiscoveryJobHost : IJobExecutionHost, IJobDescriptionService, IJobProgressService, IJobResultStorage
    {
        private readonly MemoryStream result = new MemoryStream();

        public DiscoveryJobHost(OrionDiscoveryJobDescription description)
        {
            JobDescription = new JobDescription
            {
                TypeName = typeof(OrionDiscoveryJob).AssemblyQualifiedName,
                JobDetailConfiguration = SerializationHelper.ToXmlString(description)
            };
        }

        public JobDescription JobDescription { get; }

        public DiscoveryResultBase Run()
        {
            new OrionDiscoveryJob().Execute((IJobExecutionHost)this);
            return SerializationHelper.FromXmlString<DiscoveryResultBase>(Encoding.UTF8.GetString(result.ToArray()));
        }

        public T GetHostService<T>()
        {
            return (T)(object)this;
        }

        public void RequestTermination()
        {
        }

        public void UpdateProgress(string progress)
        {
        }

        public Stream CreateStream(string streamName)
        {
            // A request for any other stream name fails the test here, so nothing but the
            // discovery result can land in the one shared buffer.
            Xunit.Assert.Equal(OrionDiscoveryJob.DiscoveryResultStreamName, streamName);
            return result;
        }
    }
}
