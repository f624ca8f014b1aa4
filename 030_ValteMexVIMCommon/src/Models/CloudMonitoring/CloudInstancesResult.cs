using System.Collections.Generic;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    /// <summary>
    /// Success and ErrorMessage come from TestResult. CloudInstances may be null when the call
    /// fails.
    /// </summary>
    public class CloudInstancesResult : TestResult
    {
        public List<AwsCloudInstance> CloudInstances { get; set; }

        // True if this is the hardcoded demo collection that does
        //  not represent real values in the users Cloud account.
        public bool IsDemo { get; set; } 
    }

    public class TestResult
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }
    }
}
