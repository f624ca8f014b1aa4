/*
 * Filters sequences of AWS cloud instances into non-terminated, terminated and running subsets.
 * Each method takes and returns IEnumerable, so an implementation may evaluate lazily.
 */
using System.Collections.Generic;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Common.CloudMonitoring
{
    public interface ICloudInstanceSelector
    {
        IEnumerable<AwsCloudInstance> SelectNonTerminated(IEnumerable<AwsCloudInstance> awsCloudInstances);
        IEnumerable<AwsCloudInstance> SelectTerminated(IEnumerable<AwsCloudInstance> awsCloudInstances);
        IEnumerable<AwsCloudInstance> SelectRunning(IEnumerable<AwsCloudInstance> awsCloudInstances);
    }
}
