// Stand-in for the WpfLocalization library's source of translated texts.
namespace WpfLocalization
{
    public interface ITranslationProvider
    {
        object Translate(string key);
    }
}
