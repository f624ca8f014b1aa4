// Stand-in for the WpfLocalization library's translation manager: the one provider that the markup extension asks.
namespace WpfLocalization
{
    public class TranslationManager
    {
        private static readonly TranslationManager instance = new TranslationManager();

        public static TranslationManager Instance
        {
            get { return instance; }
        }

        public ITranslationProvider TranslationProvider { get; set; }

        /// <summary>
        /// A key without a translation shows as "!key!".
        /// </summary>
        public object Translate(string key)
        {
            object value = TranslationProvider == null ? null : TranslationProvider.Translate(key);
            return value ?? string.Format("!{0}!", key);
        }
    }
}
