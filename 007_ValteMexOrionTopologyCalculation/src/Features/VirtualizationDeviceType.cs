/*
 * Kinds of virtualization device: data center, hosts and guests.
 */
namespace ValteMex.Orion.Topology.Calculation.Features
{
    public enum VirtualizationDeviceType
    {
        vmWareDataCenter,
        vmWareESX,
        vmWareGuest,
        hyperVHost,
        hyperVGuest
    }
}
