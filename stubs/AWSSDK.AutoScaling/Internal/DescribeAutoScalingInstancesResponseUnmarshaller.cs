// Stands in for the DescribeAutoScalingInstances response unmarshaller of AWSSDK.AutoScaling (not served): reads the
// query protocol's XML answer (DescribeAutoScalingInstancesResult/AutoScalingInstances/member and NextToken); errors
// become AmazonServiceException with the service's code.
using System;
using System.Net;
using Amazon.AutoScaling.Model;
using Amazon.Runtime;
using Amazon.Runtime.Internal;
using Amazon.Runtime.Internal.Transform;

namespace Amazon.AutoScaling.Internal
{
    public class DescribeAutoScalingInstancesResponseUnmarshaller : XmlResponseUnmarshaller
    {
        public static readonly DescribeAutoScalingInstancesResponseUnmarshaller Instance = new DescribeAutoScalingInstancesResponseUnmarshaller();

        public override AmazonWebServiceResponse Unmarshall(XmlUnmarshallerContext context)
        {
            var response = new DescribeAutoScalingInstancesResponse();
            context.Read();
            int targetDepth = context.CurrentDepth;
            while (context.ReadAtDepth(targetDepth))
            {
                if (!context.IsStartElement)
                {
                    continue;
                }
                if (context.TestExpression("DescribeAutoScalingInstancesResult", 2))
                {
                    int resultDepth = context.CurrentDepth;
                    while (context.ReadAtDepth(resultDepth))
                    {
                        if (context.IsStartElement && context.TestExpression("AutoScalingInstances/member", resultDepth + 1))
                        {
                            response.AutoScalingInstances.Add(UnmarshallInstance(context));
                        }
                        else if (context.IsStartElement && context.TestExpression("NextToken", resultDepth + 1))
                        {
                            response.NextToken = StringUnmarshaller.Instance.Unmarshall(context);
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
        /// Only AutoScalingGroupName and InstanceId are read from a member; the SDK unmarshaller
        /// also fills the other instance details, such as AvailabilityZone, HealthStatus and
        /// LifecycleState, which are skipped here.
        /// </summary>
        private static AutoScalingInstanceDetails UnmarshallInstance(XmlUnmarshallerContext context)
        {
            var instance = new AutoScalingInstanceDetails();
            int memberDepth = context.CurrentDepth;
            while (context.ReadAtDepth(memberDepth))
            {
                if (!context.IsStartElement)
                {
                    continue;
                }
                if (context.TestExpression("AutoScalingGroupName", memberDepth + 1))
                {
                    instance.AutoScalingGroupName = StringUnmarshaller.Instance.Unmarshall(context);
                }
                else if (context.TestExpression("InstanceId", memberDepth + 1))
                {
                    instance.InstanceId = StringUnmarshaller.Instance.Unmarshall(context);
                }
            }
            return instance;
        }

        /// <summary>
        /// Every error code becomes a plain AmazonServiceException here, while the SDK unmarshaller
        /// gives InvalidNextToken and ResourceContention their own exception types.
        /// </summary>
        public override AmazonServiceException UnmarshallException(XmlUnmarshallerContext context, Exception innerException, HttpStatusCode statusCode)
        {
            ErrorResponse errorResponse = XmlErrorResponseUnmarshaller.GetInstance().Unmarshall(context);
            return new AmazonServiceException(errorResponse.Message, innerException, errorResponse.Type, errorResponse.Code, errorResponse.RequestId, statusCode);
        }
    }
}
