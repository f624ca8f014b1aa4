/*
 * Turns scheduler job output into VIM result objects. GetVimJobResultInfo copies a FinishedJobInfo
 * into a VimFinishedJobInfo, reading streamed output from the job scheduler service and then
 * deleting it there. GetJobResults deserializes that Output as XML into T and stamps the scheduled
 * job id onto it. GetVMwareJobType reads the job type from the State string.
 */
using System.IO;
using ValteMex.VIM.Common.Models;
using ValteMex.Logging;
using System.Xml;
using System.Xml.Serialization;
using ValteMex.JobEngine;

namespace ValteMex.VIM.Common.Helpers
{
    public static class VMwareJobResultsHelper
    {
        private static readonly Log log = new Log();

        public static T GetJobResults<T>(VimFinishedJobInfo finishedJobInfo) where T : VimJobResults
        {
            T vmwareJobResult;
            vmwareJobResult = default(T);

            var serializer = new XmlSerializer(typeof(T));
            // Null output is logged and yields default(T), which is null for reference types.
            if (finishedJobInfo.Output == null)
            {
                log.WarnFormat("Received null result output for job {0}", finishedJobInfo.ScheduledJobId);
                return default(T);
            }

            var xmlOutput = new MemoryStream(finishedJobInfo.Output);
            using (var reader = new XmlTextReader(xmlOutput))
            {
                // DTDs in the output are skipped, and with no resolver no external resources are
                // fetched during parsing.
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;
                // CanDeserialize checks that the root element matches T. If it does not, the
                // method returns null without logging.
                if (serializer.CanDeserialize(reader))
                    vmwareJobResult = (T)serializer.Deserialize(reader);
            }

            if (vmwareJobResult != null)
            {
                // The id comes from the job info, so it is set whatever the XML contains.
                vmwareJobResult.ScheduledJobId = finishedJobInfo.ScheduledJobId;
            }

            return vmwareJobResult;
        }

        public static VMwareJobType GetVMwareJobType(VimFinishedJobInfo finishedJobInfo)
        {
            // int.Parse throws FormatException for a non-numeric State, and the cast accepts any
            // int even if VMwareJobType does not define it.
            return (VMwareJobType)int.Parse(finishedJobInfo.State);
        }

        /// <summary>
        /// Retrieves object with all valuable information about VIM job's result
        /// </summary>
        public static VimFinishedJobInfo GetVimJobResultInfo(FinishedJobInfo finishedJobInfo)
        {
            var result = new VimFinishedJobInfo();
            if (finishedJobInfo.Result.IsResultStreamed)
            {
                // The proxy is disposed after the read and after the finally block deletes the
                // result.
                using (var jobService = ServiceLocator.GetService<IJobSchedulerFactory>().CreateProxy())
                {
                    try
                    {
                        // Read the full job result
                        const int chunkSize = 1000;
                        byte[] chunk = new byte[chunkSize];
                        using (var outerResultStream = jobService.GetJobResultStream(finishedJobInfo.Result.JobId, "VIM.Job.resultInfo"))
                        {
                            using (var resultStream = new System.IO.MemoryStream(chunkSize))
                            {
                                int actualBytes = 0;
                                // Copies the stream in 1000-byte chunks until Read returns 0, so
                                // results larger than one chunk are kept whole.
                                while ((actualBytes = outerResultStream.Read(chunk, 0, chunkSize)) > 0)
                                {
                                    resultStream.Write(chunk, 0, actualBytes);
                                }
                                // State is the value logged here as the job identifier.
                                if (log.IsInfoEnabled) log.InfoFormat("JobResult size for {0} is {1} bytes.", finishedJobInfo.State, resultStream.Length);
                                result.Output = resultStream.ToArray();
                            }
                        }
                    }
                    finally
                    {
                        // Delete the job result file from Scheduler job
                        jobService.DeleteJobResult(finishedJobInfo.Result.JobId);
                    }
                }                
            }
            else
            {
                if (finishedJobInfo.Result.Output != null)
                {
                    result.Output = finishedJobInfo.Result.Output;
                }
                else
                {
                    log.WarnFormat("Received null result output for job {0}", finishedJobInfo.ScheduledJobId);
                    // Output stays null, and GetJobResults later turns that into a warning and a
                    // default result.
                    result.Output = null;
                }
            }
            // These fields are copied in both branches; the enum values are stored as their int
            // values.
            result.State = finishedJobInfo.State;
            result.ScheduledJobId = finishedJobInfo.ScheduledJobId;
            result.LastExecution = finishedJobInfo.ExecutionTime;
            result.IsComplete = finishedJobInfo.Result.IsComplete;
            result.IsReadOnly = finishedJobInfo.Result.IsReadOnly;
            result.Progress = finishedJobInfo.Result.Progress;
            result.ResultContent = (int)finishedJobInfo.Result.ResultContent;
            result.ResultState = (int)finishedJobInfo.Result.State;
            result.Error = finishedJobInfo.Result.Error;
            return result;
        }
    }
}
