namespace ValteMex.Orion.Topology.Common.Helpers
{
    /// <summary>
    /// How a stored schema version compares with the version the code expects.
    /// </summary>
    public enum VersionCheckResult
    {
        UpToDate,
        UpdateRequired,
        NewerThanExpected
    }
}
