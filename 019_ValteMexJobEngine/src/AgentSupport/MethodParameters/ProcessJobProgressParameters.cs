/*
 * Carries one progress report for a job: the notification URI, the job id, and state and progress
 * as free text. Unlike its sibling parameter types its setters are public, so values can be
 * changed after construction.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.AgentSupport.MethodParameters
{
    [DataContract(Name = "ProcessFinishedJobsParameters", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class ProcessJobProgressParameters
    {
        #region .Ctors

        public ProcessJobProgressParameters(Uri notificationUri, Guid jobId, string state, string progress)
        {
            if (notificationUri == null)
                throw new ArgumentNullException(nameof(notificationUri));

            NotificationUri = notificationUri;
            // Only the URI is required; an empty Guid passes as a job id.
            JobId = jobId;
            // State and progress are not validated and may be null.
            State = state;
            Progress = progress;
        }

        #endregion


        #region Properties

        [DataMember(Name = "NotificationUri")]
        public Uri NotificationUri { get; set; }

        [DataMember(Name = "JobId")]
        public Guid JobId { get; set; }

        [DataMember(Name = "State")]
        public string State { get; set; }

        [DataMember(Name = "Progress")]
        public string Progress { get; set; }
        #endregion
    }
}
