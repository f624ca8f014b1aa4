/*
 * Write-only flag, so implementers can be switched to silent mode but never queried.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public interface ISupportsSilentMode
    {
        bool SilentMode { set; }
    }
}
