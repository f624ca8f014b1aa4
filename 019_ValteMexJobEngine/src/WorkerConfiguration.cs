/*
 * Data contract that describes how a worker process should be started: worker type, bitness,
 * custom command line and arguments, and jobs per worker. FromJobDescription fills it from a job
 * description and a plugin, and ToString gives a one-line form for logging.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(
        Name = "WorkerConfiguration",
        Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    internal class WorkerConfiguration
    {
        [DataMember]
        public WorkerType WorkerType
        {
            get; set;
        }

        [DataMember]
        public bool Use64Bit
        {
            get; set;
        }

        [DataMember]
        public string CommandLine
        {
            get; set;
        }

        [DataMember]
        public string CommandArguments
        {
            get; set;
        }

        [DataMember]
        public int MaxJobsPerWorker
        {
            get; set;
        }

        /// <summary>
        /// MaxJobsPerWorker is not set here and stays 0. The plugin can only switch 64-bit on:
        /// Use64Bit false with Prefer64Worker true gives true, and Use64Bit true with
        /// Prefer64Worker false stays true.
        /// </summary>
        public static WorkerConfiguration FromJobDescription(JobDescription jobDescription, PluginInfo plugin)
        {
            var workerConfiguration = new WorkerConfiguration
            {
                WorkerType = jobDescription.WorkerType,
                Use64Bit = jobDescription.Use64Bit,
                CommandLine = jobDescription.CustomWorkerCommandLine,
                CommandArguments = jobDescription.CustomWorkerCommandArgs
            };

            if (plugin.Prefer64Worker) workerConfiguration.Use64Bit = true;

            return workerConfiguration;
        }

        public override string ToString()
        {
            // A null command line or argument string is formatted as empty text.
            return string.Format("Type: {0}, 64bit: {1}, Cmd: {2} {3}", WorkerType, Use64Bit, CommandLine, CommandArguments);
        }
    }
}
