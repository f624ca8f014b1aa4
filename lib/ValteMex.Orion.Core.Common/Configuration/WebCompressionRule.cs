using System.Configuration;

namespace ValteMex.Orion.Core.Common.Configuration
{
    /// <summary>
    /// Responses for website paths that start with Path are compressed.
    /// </summary>
    public class WebCompressionRule : ConfigurationElement
    {
        [ConfigurationProperty("path", IsRequired = true, IsKey = true)]
        public string Path
        {
            get { return (string)this["path"]; }
        }
    }
}
