/*
 * Named constants for the error code strings that AWS services return, so a failed call's code can
 * be compared against a name rather than a literal.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public static class AwsErrorCode
    {
        public const string InvalidClientTokenId = "InvalidClientTokenId";
        public const string SignatureDoesNotMatch = "SignatureDoesNotMatch";
        public const string InvalidParameterValue = "InvalidParameterValue";
        public const string NameResolutionFailure = "NameResolutionFailure";
        public const string ClientRequestLimitExceeded = "Client.RequestLimitExceeded";
        public const string InvalidInstanceIdNotFound = "InvalidInstanceID.NotFound";
    }
}
