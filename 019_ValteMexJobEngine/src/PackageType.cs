namespace ValteMex.JobEngine
{
    /// <summary>
    /// The product package installed on the host, read from the registry.
    /// </summary>
    public enum PackageType
    {
        Undefined = 0,
        Full = 1,
        Poller = 2,
        FreeTool = 3
    }
}
