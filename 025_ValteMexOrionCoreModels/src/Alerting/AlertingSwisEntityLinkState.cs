/*
 * Holds a single HideInGroupByDefault flag.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    public class AlertingSwisEntityLinkState
    {
        public bool HideInGroupByDefault { get; set; }
    }
}
