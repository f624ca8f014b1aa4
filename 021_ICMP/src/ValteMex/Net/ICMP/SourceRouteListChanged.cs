namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// Called by a SourceRouteList after each change to its addresses.
    /// </summary>
    internal delegate void SourceRouteListChanged();
}
