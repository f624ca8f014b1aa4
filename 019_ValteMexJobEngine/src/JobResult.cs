/*
 * Carries the outcome of one job execution for data contract and JSON serialization. Each extra
 * constructor chains to the two-argument one, so every constructor sets JobId and State and then
 * fills at most one of Error, IsResultStreamed or Output.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// State of one job execution. A finished job carries its output, or marks it as streamed so
    /// that the output is read by name through GetJobResultStream.
    /// </summary>
    [DataContract(Name = "JobResult", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class JobResult
    {
        /// <summary>
        /// A shared instance with an empty job id and the Unknown state.
        /// </summary>
        public static readonly JobResult Unknown = new JobResult(Guid.Empty, JobState.Unknown);

        /// <summary>
        /// Json.NET deserializes through this constructor, matching jobId and state to the JSON
        /// properties by name.
        /// </summary>
        [JsonConstructor]
        public JobResult(Guid jobId, JobState state)
        {
            JobId = jobId;
            State = state;
        }

        public JobResult(Guid jobId, JobState state, string error)
            : this(jobId, state)
        {
            Error = error;
        }

        public JobResult(Guid jobId, JobState state, bool isResultStreamed)
            : this(jobId, state)
        {
            IsResultStreamed = isResultStreamed;
        }

        public JobResult(Guid jobId, JobState state, byte[] output)
            : this(jobId, state)
        {
            Output = output;
        }

        [DataMember]
        public Guid JobId { get; private set; }

        [DataMember]
        public JobState State { get; set; }

        [DataMember]
        public string Error { get; private set; }

        [DataMember]
        public byte[] Output { get; private set; }

        [DataMember]
        public bool IsResultStreamed { get; private set; }

        [DataMember]
        public string Progress { get; set; }

        [DataMember]
        public ResultContent ResultContent { get; set; }

        [DataMember]
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Complete, Failed, Canceled and Error count as finished. Starting, Submitted, Running,
        /// Canceling and Unknown do not, so a Canceling result still reads as open.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return State == JobState.Complete || State == JobState.Failed
                    || State == JobState.Canceled || State == JobState.Error;
            }
        }
    }
}
