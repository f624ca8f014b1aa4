// Stands in for Amazon.AutoScaling.Model.AutoScalingInstanceDetails of AWSSDK.AutoScaling (not served): an instance and
// the group it belongs to.
namespace Amazon.AutoScaling.Model
{
    public class AutoScalingInstanceDetails
    {
        public string AutoScalingGroupName { get; set; }

        public string InstanceId { get; set; }
    }
}
