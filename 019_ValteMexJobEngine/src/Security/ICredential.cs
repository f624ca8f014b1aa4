namespace ValteMex.JobEngine.Security
{
    /// <summary>
    /// A credential that a job carries in its description, identified by its type URI.
    /// </summary>
    public interface ICredential
    {
        string CredentialType { get; }

        string ToXmlString();
    }
}
