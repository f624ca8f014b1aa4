/*
 * Configuration collection that creates a WebCompressionRule for each rules entry and keys every
 * element by its Path.
 */
using System.Configuration;

namespace ValteMex.Orion.Core.Common.Configuration
{
    public class WebCompressionRuleCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new WebCompressionRule();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((WebCompressionRule)element).Path;
        }
    }
}
