// Stands in for Amazon.CloudWatch.StandardUnit of AWSSDK.CloudWatch (not served): the units the metrics client asks for.
using Amazon.Runtime;

namespace Amazon.CloudWatch
{
    public class StandardUnit : ConstantClass
    {
        public static readonly StandardUnit Bytes = new StandardUnit("Bytes");
        public static readonly StandardUnit Count = new StandardUnit("Count");
        public static readonly StandardUnit Percent = new StandardUnit("Percent");
        public static readonly StandardUnit Seconds = new StandardUnit("Seconds");

        public StandardUnit(string value)
            : base(value)
        {
        }
    }
}
