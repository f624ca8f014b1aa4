using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace ValteMex.Orion.Core.Common.Configuration
{
    /// <summary>
    /// The sw.web.compression section: &lt;rules&gt;&lt;add path="/Orion/js/" /&gt;&lt;/rules&gt;, the
    /// website paths whose responses are compressed. The persistent copy is kept in the product's
    /// common application data folder.
    /// </summary>
    public class WebCompressionSection : ConfigurationSection
    {
        [ConfigurationProperty("rules", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(WebCompressionRuleCollection))]
        public WebCompressionRuleCollection Rules
        {
            get { return (WebCompressionRuleCollection)this["rules"]; }
        }

        public static string GetPersistentConfigFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ValteMex", "Orion");
        }

        public static string GetPersistentConfigFile()
        {
            return "WebCompression.config";
        }

        /// <summary>
        /// The rule with the longest path that the given path starts with (ignoring case); null
        /// when none does or there is no section.
        /// </summary>
        public static WebCompressionRule GetRule(WebCompressionSection section, string path)
        {
            if (section == null)
            {
                return null;
            }

            return section.Rules.Cast<WebCompressionRule>()
                .Where(r => path.StartsWith(r.Path, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(r => r.Path.Length)
                .FirstOrDefault();
        }
    }
}
