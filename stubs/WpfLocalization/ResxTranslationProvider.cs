// Stand-in for the WpfLocalization library's provider over a resource manager (the current UI culture's texts).
using System.Resources;

namespace WpfLocalization
{
    public class ResxTranslationProvider : ITranslationProvider
    {
        private readonly ResourceManager resourceManager;

        public ResxTranslationProvider(ResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }

        public object Translate(string key)
        {
            return resourceManager.GetString(key);
        }
    }
}
