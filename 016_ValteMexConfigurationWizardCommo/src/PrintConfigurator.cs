/*
 * Sets the Internet Explorer TabProcGrowth registry value under HKLM to 0.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    using ValteMex.Common.Utility;

    public class PrintConfigurator
    {
        private const string InternetExplorerMainRegistryPath = @"HKLM\Software\Microsoft\Internet Explorer\Main";
        private const string InternetExplorerTabProcGrowthValueName = "TabProcGrowth";

        public void ConfigureInternexExplorer()
        {
            // Written through the 64-bit registry view, so a 32-bit process updates the native key
            // rather than the redirected one.
            RegistryHelperEx.SetValue(
                InternetExplorerMainRegistryPath,
                InternetExplorerTabProcGrowthValueName,
                0,
                RegistryHelperEx.Options.RegistryView64);
        }
    }
}
