/*
 * Base class for typed reporters that build an indication on demand and send it out. A derived
 * class either keeps the default action, which creates a V3 indication publisher on every report,
 * or injects its own action. Report runs the creator and sends the result to
 * VimIndicationBase.IndicationPublisherOverride when that is set, otherwise to the stored action.
 * Any exception from either step is logged and not rethrown.
 */
using System;
using System.Collections.Generic;

using ValteMex.InformationService.Contract2;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Indications;

using IIndication = ValteMex.Orion.Core.Common.Indications.IIndication;

namespace ValteMex.VIM.Common.Notification
{
    public abstract class IndicationReporterBase<T> where T : IIndication
    {
        private readonly Action<T> _reportAction;

        protected IndicationReporterBase() : this(indication => IndicationPublisher.CreateV3().ReportIndication(indication))
        {
        }

        protected readonly Log Logger = new Log();

        protected IndicationReporterBase(Action<T> reportAction)
        {
            if (reportAction == null)
                throw new ArgumentNullException("reportAction");

            _reportAction = reportAction;
        }

        public void Report(Func<T> indicationCreator)
        {
            try
            {
                var indication = indicationCreator();

                // The override is static and takes precedence over every reporter's injected
                // action.
                if (VimIndicationBase.IndicationPublisherOverride != null)
                {
                    VimIndicationBase.IndicationPublisherOverride.ReportIndication(indication);
                    return;
                }

                _reportAction(indication);
            }
            catch (Exception ex)
            {
                Logger.Error("Unable to report indication.", ex);
            }
        }
        
        protected static PropertyBag Cast(IDictionary<string, object> properties)
        {
            // A null dictionary stays null rather than becoming an empty bag.
            return properties == null ? null : new PropertyBag(properties);
        }
    }
}
