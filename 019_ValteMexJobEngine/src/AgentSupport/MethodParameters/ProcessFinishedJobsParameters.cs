/*
 * Bundles a notification URI with an array of finished jobs and their result lifetimes into one
 * serialized message body.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.AgentSupport.MethodParameters
{
    [DataContract(Name = "ProcessFinishedJobsParameters", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class ProcessFinishedJobsParameters
    {
        #region .Ctors

        public ProcessFinishedJobsParameters(Uri notificationUri, FinishedJobWithResultsTTL[] finishedJobs)
        {
            if (notificationUri == null)
                throw new ArgumentNullException("notificationUri");
            if (finishedJobs == null)
                throw new ArgumentNullException("finishedJobs");

            NotificationUri = notificationUri;
            // The array is stored by reference, so later changes made by the caller show through.
            // An empty array is accepted, and entries are not checked for null.
            FinishedJobs = finishedJobs;
        }

        #endregion


        #region Properties

        [DataMember(Name = "NotificationUri")]
        public Uri NotificationUri { get; private set; }

        [DataMember(Name = "FinishedJobs")]
        public FinishedJobWithResultsTTL[] FinishedJobs { get; private set; }

        #endregion
    }
}
