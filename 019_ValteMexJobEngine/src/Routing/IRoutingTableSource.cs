namespace ValteMex.JobEngine.Routing
{
    public interface IRoutingTableSource
    {
        /// <summary>
        /// Null when this source has no path from the local router to the target.
        /// </summary>
        RoutingTableItem GetRoutingPath(string localRouterName, string targetRouterHostname);
    }
}
