/*
 * Carries only the failure text recorded for the services area.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public interface IServicesInfo
    {
        string FailureInfo { get; set; }
    }
}
