namespace ValteMex.JobEngine.Routing
{
    /// <summary>
    /// How to reach a target router: through an agent endpoint or a WCF host.
    /// </summary>
    public class RoutingTableItem
    {
        public RoutingTableItem(string targetInstanceId, RouterProxyType proxyType, string proxyTarget)
        {
            TargetInstanceId = targetInstanceId;
            ProxyType = proxyType;
            ProxyTarget = proxyTarget;
        }

        public string TargetInstanceId { get; private set; }

        public RouterProxyType ProxyType { get; private set; }

        public string ProxyTarget { get; private set; }
    }
}
