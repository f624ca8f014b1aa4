/*
 * Test job that fetches its job description and result storage from the host's services. It stores
 * the job's configuration text and its credential XML as two UTF-8 result streams named "config"
 * and "credential".
 */
using System;
using System.IO;
using System.Text;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Streaming;

namespace ValteMex.JobEngineService.v2.Tests
{
    /// <summary>
    /// Test-only job plug-in: writes its configuration and the credential the engine decrypted
    /// for it as two named result streams.
    /// </summary>
    public class TestJob : IJob2
    {
        public void Execute(IJobExecutionHost host)
        {
            JobDescription job = host.GetHostService<IJobDescriptionService>().JobDescription;
            var storage = host.GetHostService<IJobResultStorage>();
            Write(storage, "config", job.JobDetailConfiguration);
            // An empty credential is written as an empty stream, not as XML.
            Write(storage, "credential", job.Credential == Credential.Empty ? string.Empty : job.Credential.Data.OuterXml);
        }

        public void Execute(IJobResultStorage output)
        {
            throw new NotSupportedException();
        }

        public void Cancel()
        {
        }

        private static void Write(IJobResultStorage storage, string streamName, string text)
        {
            using (Stream stream = storage.CreateStream(streamName))
            {
                // Encoding.GetBytes adds no byte-order mark, so the stream holds only the bytes of
                // the text.
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
