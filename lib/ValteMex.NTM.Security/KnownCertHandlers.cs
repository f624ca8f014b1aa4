/*
 * Names the certificate handlers CertHandlersFactory can build; Default is the only one.
 */
namespace ValteMex.NTM.Security
{
    public enum KnownCertHandlers
    {
        Default
    }
}
