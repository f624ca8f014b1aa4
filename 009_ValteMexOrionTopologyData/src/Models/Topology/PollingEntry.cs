/*
 * Empty abstract base type shared by the CDP, LLDP and STP polling entries.
 */
namespace ValteMex.Orion.Topology.Data.Models.Topology
{
    public abstract class PollingEntry
    {
    }
}
