/*
 * Connection state, with Disconnected first so that it is the default.
 */
namespace ValteMex.VIM.VMware.Enums
{
    public enum ConnectionState
    {
        Disconnected,
        Connected
    }
}
