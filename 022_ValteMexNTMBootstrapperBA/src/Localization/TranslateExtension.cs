namespace ValteMex.NTM.BootstrapperBA.Localization
{
  /// <summary>
  /// Translate extension for specific resource.
  /// </summary>
  public class TranslateExtension : WpfLocalization.TranslateExtension
  {
    /// <summary>
    /// Initializes provider for designer.
    /// </summary>
    protected override void InitializeProviderForDesigner()
    {
      // In the designer, strings are read straight from this assembly's resources so the
      // translated text appears.
      WpfLocalization.TranslationManager.Instance.TranslationProvider = new WpfLocalization.ResxTranslationProvider(Resources.ResourceManager);
    }
  }
}
