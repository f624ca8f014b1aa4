/*
 * Reads a numeric virtualization setting by string id, falling back to defaultValue.
 */
namespace ValteMex.VIM.Common
{
    public interface IVirtualizationSettings
    {
        double GetVirtualizationSettingByID(string id, double defaultValue);
    }
}
