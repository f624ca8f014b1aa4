/*
 * Keys that identify two credential entries stored in a vault.
 */
namespace ValteMex.ConfigurationWizard.Common.WinAuthentication
{
    public enum CredentialsKeyForVault
    {
        CWImpersonationCredentials, //wizard
        CWOrionCredentials //loader
    }
}
