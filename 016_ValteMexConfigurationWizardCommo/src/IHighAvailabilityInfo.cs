/*
 * Checks whether this machine is in a pool and returns the web console base address.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public interface IHighAvailabilityInfo
    {
        bool IsLocalMachineInEnabledPool();
        bool IsLocalMachineInPool();
        string GetWebConsoleBaseAddress();
    }
}
