/*
 * Signals a VIM service start with a fixed type string and an empty payload. Having no snapshots,
 * it publishes only through ReportIndication(false).
 */
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
    public class ServiceStartedIndication : VimIndicationBase
    {
        public ServiceStartedIndication()
            : base("Orion.VIM.ServiceStarted")
        {
        }

        public override PropertyBag GetSourceInstanceProperties()
        {
            return new PropertyBag();
        }
    }
}
