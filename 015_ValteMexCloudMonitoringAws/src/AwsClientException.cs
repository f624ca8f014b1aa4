/*
 * Exception type for AWS client errors, with the usual message and inner-exception constructors.
 */
using System;

namespace ValteMex.CloudMonitoring.Aws
{
    public class AwsClientException : Exception
    {
        public AwsClientException() { }
        public AwsClientException(string message) : base(message) { }
        public AwsClientException(string message, Exception innerException) : base(message, innerException) { }
    }
}
