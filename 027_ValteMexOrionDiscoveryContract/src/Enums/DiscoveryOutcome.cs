namespace ValteMex.Orion.Discovery.Contract.Enums
{
    /// <summary>
    /// The outcome of a discovery run; NotStarted is first, so it is the default value. The members
    /// after DuplicateOrAlreadyManaged are other names of the earlier ones.
    /// </summary>
    public enum DiscoveryOutcome
    {
        NotStarted,
        InProgress,
        Success,
        NotReachable,
        NotIdentifiable,
        NoCredentials,
        NotApplicable,
        DeviceIgnored,
        Error,
        Canceled,
        Disabled,
        Warning,
        FailedPolicy,
        OtherNode,
        Router,
        DuplicateOrAlreadyManaged,
        Ok = Success,
        Successful = Success,
        NoResponse = NotReachable,
        EndpointUnreachable = NotReachable,
        Skipped = NotApplicable,
        Failed = Error,
        Failure = Error,
        Exception = Error,
        OtherError = Error,
        UnknownError = Error,
    }
}
