/*
 * One named web setting with its string value.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public class WebSetting
    {
        public string SettingName { get; set; }
        public string SettingValue { get; set; }
    }
}
