namespace ValteMex.NTM.BootstrapperBA
{
    /// <summary>
    /// The process token's elevation type (TOKEN_ELEVATION_TYPE).
    /// </summary>
    public enum TokenElevationType
    {
        Default = 1,
        Full = 2,
        Limited = 3
    }
}
