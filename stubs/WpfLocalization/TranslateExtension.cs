// Stand-in for the WpfLocalization library's markup extension ({Translate Key}) that gives a view its texts.
using System;
using System.Windows.Markup;

namespace WpfLocalization
{
    public class TranslateExtension : MarkupExtension
    {
        public TranslateExtension()
        {
        }

        public TranslateExtension(string key)
        {
            Key = key;
        }

        public string Key { get; set; }

        /// <summary>
        /// Where no program has set a provider (the designer), the extension sets one up itself.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (TranslationManager.Instance.TranslationProvider == null)
            {
                InitializeProviderForDesigner();
            }
            return TranslationManager.Instance.Translate(Key);
        }

        protected virtual void InitializeProviderForDesigner()
        {
        }
    }
}
