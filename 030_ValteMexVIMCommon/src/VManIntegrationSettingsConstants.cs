/*
 * Names of the credential, credential owner and setting keys for the VManIntegration settings;
 * they are plain static fields, read at run time instead of being compiled into callers.
 */
namespace ValteMex.VIM.Common
{
    public static class VManIntegrationSettingsConstants
    {
        public static string ServiceAccountCredentialName = "__VMan.Service.Account";
        public static string VManIntegrationCredentialOwner = "VMan.Integration";
        public static string IntegrationEnabledFlagSettingKey = "VManIntegrationEnabled";
        public static string WebsiteUrlSettingKey = "VManWebsiteUrl";
        public static string VManAddressSettingKey = "VManAddress";
        public static string VManPortSettingKey = "VManPort";
    }
}
