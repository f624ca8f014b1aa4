namespace ValteMex.Orion.Discovery.Contract.Enums
{
    /// <summary>
    /// The outcome of a discovery run; NotStarted is first, so it is the default value.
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
    }
}
