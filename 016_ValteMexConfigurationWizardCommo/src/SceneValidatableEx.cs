using ValteMex.ConfigurationWizard.Common.WinAuthentication;

namespace ValteMex.ConfigurationWizard.Common
{
}
