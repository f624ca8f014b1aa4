/*
 * Sets process-wide security protocols before Amazon API calls are made.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public interface IServicePointSettingsHelper
    {
        void SetSecurityProtocols();
    }
}
