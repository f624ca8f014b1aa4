/*
 * Writes a scheduled job's detail configuration to the debug log as indented XML, followed by
 * three separator lines. The configuration arrives with its XML entities escaped, so JobFormatting
 * unescapes them, drops encoded carriage returns and line feeds, and then parses the text so that
 * XElement.ToString reformats it.
 */
using System.Runtime.Serialization;
using System.Xml.Linq;
using ValteMex.JobEngine;
using ValteMex.Logging;

namespace ValteMex.NTM.JobSchedulingService.Contract
{
    [DataContract(Name = "JobsLogger", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
    public class JobsLogger
    {
        private static readonly Log log = new Log();

        public void LogJob(ScheduledJob job)
        {
            log.Debug(JobFormatting(job.Job.JobDetailConfiguration));
            log.Debug("---------------------------------------------------------------------------------");
            log.Debug("---------------------------------------------------------------------------------");
            log.Debug("---------------------------------------------------------------------------------");
        }

        private string JobFormatting(string jobDescription)
        {
            jobDescription = jobDescription.Replace("&apos;", "'");
            jobDescription = jobDescription.Replace("&quot;", "\"");
            jobDescription = jobDescription.Replace("&gt;", ">");
            jobDescription = jobDescription.Replace("&lt;", "<");
            // "&amp;" must be last: replacing it first would turn "&amp;lt;" into "<" instead of
            // "&lt;".
            jobDescription = jobDescription.Replace("&amp;", "&");
            jobDescription = jobDescription.Replace("&#xD;", string.Empty);
            jobDescription = jobDescription.Replace("&#xA;", string.Empty);

            // Throws XmlException if the unescaped text is not a single well-formed element;
            // LogJob then logs nothing, not even the separators.
            var configuration = XElement.Parse(jobDescription);
            return configuration.ToString();
        }
    }
}
