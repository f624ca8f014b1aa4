// Stands in for Amazon.CloudWatch.Model.InternalServiceException of AWSSDK.CloudWatch (not served): thrown for the
// service's "InternalServiceError" error.
using System;
using System.Net;
using Amazon.Runtime;

namespace Amazon.CloudWatch.Model
{
    [Serializable]
    public class InternalServiceException : AmazonServiceException
    {
        public InternalServiceException(string message, Exception innerException, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, innerException, errorType, errorCode, requestId, statusCode)
        {
        }
    }
}
