namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// What the installed server is, as the installer wrote it to the core key's Configuration value.
    /// </summary>
    public enum PackageType
    {
        Undefined = 0,
        FullMaintenance,
        Evaluation,
        SupportabilityOnly,
        Poller,
        HotStandby,
        WebOnly,
        FreeTool,
        MainPackage = FullMaintenance
    }
}
