using ValteMex.ConfigurationWizard.Common.WinAuthentication;
using System.Windows.Forms;

namespace ValteMex.ConfigurationWizard.Common.WinAuthentication
{
}
