// Stands in for the GetMetricStatistics response unmarshaller of AWSSDK.CloudWatch (not served): reads the query
// protocol's XML answer (GetMetricStatisticsResult/Datapoints/member) and maps the service's error codes to the
// model's exceptions.
using System;
using System.Net;
using Amazon.CloudWatch.Model;
using Amazon.Runtime;
using Amazon.Runtime.Internal;
using Amazon.Runtime.Internal.Transform;

namespace Amazon.CloudWatch.Internal
{
    public class GetMetricStatisticsResponseUnmarshaller : XmlResponseUnmarshaller
    {
        public static readonly GetMetricStatisticsResponseUnmarshaller Instance = new GetMetricStatisticsResponseUnmarshaller();

        public override AmazonWebServiceResponse Unmarshall(XmlUnmarshallerContext context)
        {
            var response = new GetMetricStatisticsResponse();
            context.Read();
            int targetDepth = context.CurrentDepth;
            while (context.ReadAtDepth(targetDepth))
            {
                if (!context.IsStartElement)
                {
                    continue;
                }
                if (context.TestExpression("GetMetricStatisticsResult", 2))
                {
                    int resultDepth = context.CurrentDepth;
                    while (context.ReadAtDepth(resultDepth))
                    {
                        // Only Datapoints is read from the result; the SDK unmarshaller also reads
                        // its Label.
                        if (context.IsStartElement && context.TestExpression("Datapoints/member", resultDepth + 1))
                        {
                            response.Datapoints.Add(UnmarshallDatapoint(context));
                        }
                    }
                }
                else if (context.TestExpression("ResponseMetadata", 2))
                {
                    response.ResponseMetadata = ResponseMetadataUnmarshaller.Instance.Unmarshall(context);
                }
            }
            return response;
        }

        /// <summary>
        /// A member's Unit and ExtendedStatistics elements are skipped here, while the SDK
        /// unmarshaller fills them into the datapoint.
        /// </summary>
        private static Datapoint UnmarshallDatapoint(XmlUnmarshallerContext context)
        {
            var datapoint = new Datapoint();
            int memberDepth = context.CurrentDepth;
            while (context.ReadAtDepth(memberDepth))
            {
                if (!context.IsStartElement)
                {
                    continue;
                }
                if (context.TestExpression("Timestamp", memberDepth + 1))
                {
                    datapoint.Timestamp = DateTimeUnmarshaller.Instance.Unmarshall(context);
                }
                else if (context.TestExpression("SampleCount", memberDepth + 1))
                {
                    datapoint.SampleCount = DoubleUnmarshaller.Instance.Unmarshall(context);
                }
                else if (context.TestExpression("Average", memberDepth + 1))
                {
                    datapoint.Average = DoubleUnmarshaller.Instance.Unmarshall(context);
                }
                else if (context.TestExpression("Sum", memberDepth + 1))
                {
                    datapoint.Sum = DoubleUnmarshaller.Instance.Unmarshall(context);
                }
                else if (context.TestExpression("Minimum", memberDepth + 1))
                {
                    datapoint.Minimum = DoubleUnmarshaller.Instance.Unmarshall(context);
                }
                else if (context.TestExpression("Maximum", memberDepth + 1))
                {
                    datapoint.Maximum = DoubleUnmarshaller.Instance.Unmarshall(context);
                }
            }
            return datapoint;
        }

        public override AmazonServiceException UnmarshallException(XmlUnmarshallerContext context, Exception innerException, HttpStatusCode statusCode)
        {
            ErrorResponse errorResponse = XmlErrorResponseUnmarshaller.GetInstance().Unmarshall(context);
            switch (errorResponse.Code)
            {
                case "InternalServiceError":
                    return new InternalServiceException(errorResponse.Message, innerException, errorResponse.Type, errorResponse.Code, errorResponse.RequestId, statusCode);
                case "InvalidParameterCombination":
                    return new InvalidParameterCombinationException(errorResponse.Message, innerException, errorResponse.Type, errorResponse.Code, errorResponse.RequestId, statusCode);
                case "InvalidParameterValue":
                    return new InvalidParameterValueException(errorResponse.Message, innerException, errorResponse.Type, errorResponse.Code, errorResponse.RequestId, statusCode);
                case "MissingParameter":
                    return new MissingRequiredParameterException(errorResponse.Message, innerException, errorResponse.Type, errorResponse.Code, errorResponse.RequestId, statusCode);
            }
            return new AmazonServiceException(errorResponse.Message, innerException, errorResponse.Type, errorResponse.Code, errorResponse.RequestId, statusCode);
        }
    }
}
