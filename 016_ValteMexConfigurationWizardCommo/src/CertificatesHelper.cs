/*
 * Declares certificate categories and the contract for listing installed certificates, classifying
 * one against a host and domain, and creating a self-signed one.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// Each value is a distinct power of two, so categories combine: for example, Wildcard |
    /// Warning gives 10.
    /// </summary>
    [Flags]
    public enum CertificateGroup
    {
        FQDN = 1,
        Wildcard = 2,
        Internal = 4,
        Warning = 8,
        IP = 16,
        NotMatch = 32,
        AutoGenerate = 64
    }

    public interface ICertificatesHelper
    {
        IEnumerable<CertificateItem> GetInstalledCertificateNames();
        CertificateGroup GetCertGroup(string commonName, string hostName, string domain);
        string CreateSelfSignedCert(string commonName);
    }
}
