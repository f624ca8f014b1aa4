// Stands in for Amazon.CloudWatch.Model.InvalidParameterValueException of AWSSDK.CloudWatch (not served): thrown for the
// service's "InvalidParameterValue" error.
using System;
using System.Net;
using Amazon.Runtime;

namespace Amazon.CloudWatch.Model
{
    [Serializable]
    public class InvalidParameterValueException : AmazonServiceException
    {
        public InvalidParameterValueException(string message, Exception innerException, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, innerException, errorType, errorCode, requestId, statusCode)
        {
        }
    }
}
