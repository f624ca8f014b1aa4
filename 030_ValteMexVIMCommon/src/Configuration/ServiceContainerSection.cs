using System.Configuration;

namespace ValteMex.VIM.Common.Configuration
{
    /// <summary>
    /// The vim.serviceLocator section: one &lt;add interface="..." type="..." /&gt; per service.
    /// </summary>
    public class ServiceContainerSection : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(ServiceDescriptorCollection))]
        public ServiceDescriptorCollection Services
        {
            get { return (ServiceDescriptorCollection)base[""]; }
        }
    }
}
