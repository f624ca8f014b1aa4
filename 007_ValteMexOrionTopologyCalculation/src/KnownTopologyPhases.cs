/*
 * Names for topology phases; the order of the phases comes from the configuration list, not from
 * the order of these fields.
 */
namespace ValteMex.Orion.Topology.Calculation
{
    public static class KnownTopologyPhases
    {
        /// <summary>
        /// Field names shorten "Layer" to "L", but the stored strings spell it out in full.
        /// </summary>
        public static readonly string L2Phase = "Layer2";
        public static readonly string L2PhaseLinks = "Layer2Links";
        public static readonly string L3Phase = "Layer3";
        public static readonly string L3PhaseSubnets = "Layer3Subnets";
        public static readonly string L2CamPhase = "Layer2CAM";
        public static readonly string Virtualization = "Virtualization";
        public static readonly string VirtualNodes = "VirtualNodes";
    }
}
