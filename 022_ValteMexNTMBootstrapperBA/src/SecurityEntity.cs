namespace ValteMex.NTM.BootstrapperBA
{
    /// <summary>
    /// Privileges that setup enables on its own token.
    /// </summary>
    public enum SecurityEntity
    {
        SeShutdownName
    }
}
