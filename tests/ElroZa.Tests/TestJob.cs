/*
 * Runs as a job plug-in inside the engine, with its behavior set entirely by the XML in the job's
 * JobDetailConfiguration. Execute reports each Progress element, waits, and then either throws the
 * Fail text or writes one UTF-8 result stream. Cancel signals a shared ManualResetEvent that
 * Execute's wait observes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Streaming;

namespace ElroZa.Tests
{
    /// <summary>
    /// Test-only job plug-in, driven by its configuration:
    /// &lt;TestJob&gt;&lt;Progress&gt;..&lt;/Progress&gt;&lt;Wait&gt;ms&lt;/Wait&gt;&lt;Fail&gt;..&lt;/Fail&gt;&lt;Output Repeat="n"&gt;..&lt;/Output&gt;&lt;/TestJob&gt;.
    /// It reports each Progress, waits, then fails or writes Output (n times) to the result
    /// stream the scheduling service reads; a job with a credential writes the decrypted
    /// credential's Password instead.
    /// </summary>
    public class TestJob : IJob2
    {
        /// <summary>
        /// Set by Cancel and never reset, so once a job is canceled any later wait in Execute
        /// returns at once.
        /// </summary>
        private readonly ManualResetEvent canceled = new ManualResetEvent(false);

        public void Execute(IJobExecutionHost host)
        {
            JobDescription job = host.GetHostService<IJobDescriptionService>().JobDescription;
            XElement configuration = XElement.Parse(job.JobDetailConfiguration);

            foreach (XElement progress in configuration.Elements("Progress"))
            {
                host.GetHostService<IJobProgressService>().UpdateProgress(progress.Value);
                // Each Progress element adds 1500 ms, so a job with two of them runs for at least
                // three seconds.
                Thread.Sleep(1500);
            }
            // A missing Wait gives 0 ms, which only checks the event. A true result means Cancel
            // was called, and the job returns without writing any output.
            if (canceled.WaitOne((int?)configuration.Element("Wait") ?? 0))
                return;
            if (configuration.Element("Fail") != null)
                throw new InvalidOperationException(configuration.Element("Fail").Value);

            XElement output = configuration.Element("Output");
            // With no credential, the Output text is repeated; for example, "map-big" with
            // Repeat="20000" gives 140000 characters. With a credential, the first Password
            // element in the credential's namespace is written instead.
            string text = job.Credential == Credential.Empty
                ? string.Concat(Enumerable.Repeat(output.Value, (int?)output.Attribute("Repeat") ?? 1))
                : job.Credential.Data.GetElementsByTagName("Password", "http://www.contracts.example/NTM/DataContract/2012/03").Item(0).InnerText;
            using (Stream stream = host.GetHostService<IJobResultStorage>().CreateStream("NTM.Job.result"))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        public void Execute(IJobResultStorage output)
        {
            // Only the overload that takes the host is implemented for these tests.
            throw new NotSupportedException();
        }

        public void Cancel()
        {
            canceled.Set();
        }
    }
}
