namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// An installed certificate the website can be bound to.
    /// </summary>
    public class CertificateItem
    {
        public string Name { get; set; }

        public string Hash { get; set; }

        public string CommonName { get; set; }
    }
}
