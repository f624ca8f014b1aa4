/*
 * Carries a success flag and an error message that starts empty, not null.
 */
namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public class MethodExecutionResult
    {
        public bool Succeeded;
        public string ErrorMessage = string.Empty;
    }
}
