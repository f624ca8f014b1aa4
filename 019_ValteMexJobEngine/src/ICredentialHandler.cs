namespace ValteMex.JobEngine
{
    /// <summary>
    /// Holds the key pair that job credentials are encrypted with and decrypts them for the job.
    /// </summary>
    public interface ICredentialHandler
    {
        JobCredential TransformCredential(JobCredential cred);

        Credential TransformCredential(Credential cred);

        string GetPublicKey();

        void TransformCredentialInJob(JobDescription job);
    }
}
