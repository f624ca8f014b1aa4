// Stands in for Amazon.CloudWatch.Model.InvalidParameterCombinationException of AWSSDK.CloudWatch (not served): thrown for the
// service's "InvalidParameterCombination" error.
using System;
using System.Net;
using Amazon.Runtime;

namespace Amazon.CloudWatch.Model
{
    [Serializable]
    public class InvalidParameterCombinationException : AmazonServiceException
    {
        public InvalidParameterCombinationException(string message, Exception innerException, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, innerException, errorType, errorCode, requestId, statusCode)
        {
        }
    }
}
