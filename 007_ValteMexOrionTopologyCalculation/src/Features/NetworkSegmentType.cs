/*
 * The two network segment kinds, Range and Subnet.
 */
namespace ValteMex.Orion.Topology.Calculation.Features
{
    public enum NetworkSegmentType
    {
        Range,
        Subnet
    }
}
