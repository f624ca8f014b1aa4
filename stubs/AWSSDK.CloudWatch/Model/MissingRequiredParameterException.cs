// Stands in for Amazon.CloudWatch.Model.MissingRequiredParameterException of AWSSDK.CloudWatch (not served): thrown for the
// service's "MissingParameter" error.
using System;
using System.Net;
using Amazon.Runtime;

namespace Amazon.CloudWatch.Model
{
    [Serializable]
    public class MissingRequiredParameterException : AmazonServiceException
    {
        public MissingRequiredParameterException(string message, Exception innerException, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, innerException, errorType, errorCode, requestId, statusCode)
        {
        }
    }
}
