/*
 * The two ways a router is reached: through an agent or over WCF.
 */
namespace ValteMex.JobEngine.Routing
{
    public enum RouterProxyType
    {
        Agent,
        WCF
    }
}
