namespace ValteMex.Orion.Core.SharedCredentials
{
    /// <summary>
    /// Credentials that can tell whether another credential holds the same data.
    /// </summary>
    public interface ICredentialMatch
    {
        bool Match(Credential otherCredential);
    }
}
