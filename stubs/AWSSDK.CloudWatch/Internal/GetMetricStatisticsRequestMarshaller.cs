// Stands in for the GetMetricStatistics request marshaller of AWSSDK.CloudWatch (not served): writes the request as
// CloudWatch query-protocol parameters (Action, Version, members numbered from 1).
using System.Globalization;
using Amazon.CloudWatch.Model;
using Amazon.Runtime;
using Amazon.Runtime.Internal;
using Amazon.Runtime.Internal.Transform;
using Amazon.Runtime.Internal.Util;

namespace Amazon.CloudWatch.Internal
{
    public class GetMetricStatisticsRequestMarshaller : IMarshaller<IRequest, AmazonWebServiceRequest>
    {
        public static readonly GetMetricStatisticsRequestMarshaller Instance = new GetMetricStatisticsRequestMarshaller();

        public IRequest Marshall(AmazonWebServiceRequest input)
        {
            var publicRequest = (GetMetricStatisticsRequest)input;
            IRequest request = new DefaultRequest(publicRequest, "Amazon.CloudWatch");
            request.Parameters.Add("Action", "GetMetricStatistics");
            request.Parameters.Add("Version", "2010-08-01");

            // Namespace and MetricName are added even when null, and a null Dimensions or
            // Statistics list throws, while the SDK marshaller checks that each member is set and
            // skips it otherwise.
            request.Parameters.Add("Namespace", publicRequest.Namespace);
            request.Parameters.Add("MetricName", publicRequest.MetricName);
            for (int i = 0; i < publicRequest.Dimensions.Count; i++)
            {
                string prefix = "Dimensions.member." + (i + 1).ToString(CultureInfo.InvariantCulture);
                request.Parameters.Add(prefix + ".Name", publicRequest.Dimensions[i].Name);
                request.Parameters.Add(prefix + ".Value", publicRequest.Dimensions[i].Value);
            }
            request.Parameters.Add("StartTime", StringUtils.FromDateTimeToISO8601(publicRequest.StartTime));
            request.Parameters.Add("EndTime", StringUtils.FromDateTimeToISO8601(publicRequest.EndTime));
            request.Parameters.Add("Period", publicRequest.Period.ToString(CultureInfo.InvariantCulture));
            for (int i = 0; i < publicRequest.Statistics.Count; i++)
            {
                request.Parameters.Add("Statistics.member." + (i + 1).ToString(CultureInfo.InvariantCulture), publicRequest.Statistics[i]);
            }
            if (publicRequest.Unit != null)
            {
                request.Parameters.Add("Unit", publicRequest.Unit.Value);
            }
            return request;
        }
    }
}
