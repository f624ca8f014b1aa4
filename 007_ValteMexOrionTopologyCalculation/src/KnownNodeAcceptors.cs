/*
 * Holds the single node acceptor name, AnyNewNode.
 */
namespace ValteMex.Orion.Topology.Calculation
{
    public static class KnownNodeAcceptors
    {
        public static readonly string AnyNewNode = "AnyNewNode";
    }
}
