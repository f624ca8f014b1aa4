/*
 * String names for calculation result processors, kept as static readonly fields, so their values
 * are read at run time rather than compiled into callers.
 */
using ValteMex.Orion.Topology.Calculation.ResultProcessors;
using ValteMex.Orion.Topology.Calculation.ResultProcessors.Persist;

namespace ValteMex.Orion.Topology.Calculation
{
  public static class KnownCalculationResultProcessors
  {
    public static readonly string CalculationNodesProcessor = "CalculationNodesProcessor";
    public static readonly string NetworkSegmentProcessor = "NetworkSegmentProcessor";
    public static readonly string VirtualizationRolesProcessor = "VirtualizationRolesProcessor";
    /// <summary>
    /// The L2, L3, VM, network segment, missing bridge and Etherhannel entries name link
    /// processors; the first three entries name node, segment and role processors.
    /// </summary>
    public static readonly string L2LinksProcessor = "L2LinksProcessor";
    public static readonly string L3LinksProcessor = "L3LinksProcessor";
    public static readonly string VmLinksProcessor = "VmLinksProcessor";
    public static readonly string NetworkSegmentLinksProcessor = "NetworkSegmentLinksProcessor";
    public static readonly string MissingBridgeLinksProcessor = "MissingBridgeLinksProcessor";
    public static readonly string EtherhannelLinksProcessor = "EtherhannelLinksProcessor";
  }
}
