using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Models.CloudMonitoring;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Namespace = DomainModelNamespace.Namespace)]
    [KnownType(typeof(CloudInstanceDetails))]
    [KnownType(typeof(AwsCloudInstanceMetricsStatisticsResult))]
    [KnownType(typeof(CloudPollingError))]
    public class CloudInstanceMetricStatisticsResult
    {
        /// <summary>
        /// Identifier provided by cloud vendor and used by WSCFs as well as others to identifying the instance.
        /// </summary>
        [DataMember]
        public string InstanceId { get; set; }

        /// <summary>
        /// Idicates whether metrics are available for this instance.
        /// </summary>
        [DataMember]
        public bool DataFetchedFromAws { get; set; }

        /// <summary>
        /// Contains additional info about the instance
        /// </summary>
        [DataMember]
        public CloudInstanceDetails CloudInstanceDetails { get; set; }

        /// <summary>
        /// Contains polled metrics
        /// </summary>
        [DataMember]
        public IList<AwsCloudInstanceMetricsStatisticsResult> CloudInstanceMetrics { get; set; }

        /// <summary>
        /// A null list and an empty list both mean no errors; HasPollingError treats them alike.
        /// </summary>
        [DataMember]
        public IList<CloudPollingError> InstancePollingErrors { get; set; }

        /// <summary>
        /// True only when the error list exists and holds at least one entry.
        /// </summary>
        public bool HasPollingError()
        {
            // The null check must come first: calling Any on a null list throws
            // ArgumentNullException, and the && short-circuit prevents that call.
            return InstancePollingErrors != null && InstancePollingErrors.Any();
        }
    }
}
