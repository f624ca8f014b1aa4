/*
 * Wraps an AmazonServiceException behind a prefixed message and exposes its error code. For
 * "InvalidInstanceID.NotFound" it also returns the instance IDs quoted in the message.
 */
using System;
using System.Collections.Generic;
using Amazon.Runtime;

namespace ValteMex.CloudMonitoring.Aws
{
    [Serializable]
    public class AwsServiceException : Exception
    {
        const string ExceptionMessage = "A request to Amazon Cloud provider failed: ";
        
        /// <summary>
        /// Empty string when the inner exception is not an AmazonServiceException.
        /// </summary>
        public string ErrorCode
        {
            get
            {
                var awsServiceException = InnerException as AmazonServiceException;
                if (awsServiceException != null)
                    return awsServiceException.ErrorCode;

                return string.Empty;
            }
        }  

        internal AwsServiceException(AmazonServiceException innerException)
            : base(ExceptionMessage + innerException.Message, innerException)
        {
        }

        /// <summary>
        /// Returns null, not an empty sequence, for any other error code or when no IDs can be
        /// read.
        /// </summary>
        public IEnumerable<string> TryGetAffectedObjectIds()
        {
            var awsServiceException = InnerException as AmazonServiceException;
            if (awsServiceException == null)
                return null;

            switch (awsServiceException.ErrorCode)
            {
                case "InvalidInstanceID.NotFound":
                    return ParseInstanceIds(awsServiceException);
            }
            return null;
        }

        static IEnumerable<string> ParseInstanceIds(AmazonServiceException exception)
        {
            if (string.IsNullOrWhiteSpace(exception.Message))
                return null;

            // The message must contain exactly two single quotes. For example, "IDs 'i-1, i-2'
            // missing" splits into three parts, and splitting the middle part on commas and spaces
            // gives i-1 and i-2. Any other quote count returns null.
            var splitExceptionMessage = exception.Message.Split(new[] { "'" }, StringSplitOptions.None);
            if (splitExceptionMessage.Length == 3)
            {
                var ids = splitExceptionMessage[1].Split(new[] { ",", " " }, StringSplitOptions.RemoveEmptyEntries);
                if (ids.Length > 0)
                    return ids;
            }
            return null;
        }
    }
}
