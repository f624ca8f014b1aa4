namespace ValteMex.Orion.Core.Common.Enums
{
    /// <summary>
    /// How the WMI target is addressed: as given, or by its reverse DNS name (as Kerberos needs).
    /// </summary>
    public enum WMIAuthenticationMode
    {
        Default = 0,
        RDNS = 1
    }
}
