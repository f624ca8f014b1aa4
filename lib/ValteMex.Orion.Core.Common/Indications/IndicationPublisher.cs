/*
 * Checks an indication for null and writes its type, source instance properties and indication
 * properties to the log as key=value lists. Instances come only from CreateV3, since the
 * constructor is private.
 */
using System;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Common.Indications
{
    /// <summary>
    /// Publishes indications to the subscribers of the Information Service; here they go to the log.
    /// </summary>
    public class IndicationPublisher
    {
        private static readonly Log log = new Log();

        private IndicationPublisher()
        {
        }

        public static IndicationPublisher CreateV3()
        {
            return new IndicationPublisher();
        }

        public void ReportIndication(IIndication indication)
        {
            if (indication == null)
                throw new ArgumentNullException("indication");

            var source = indication.GetSourceInstanceProperties();
            var properties = indication.GetIndicationProperties();
            // A null bag from either getter prints as empty text instead of throwing; the line
            // reads "Indication type: source [properties]".
            log.InfoFormat("Indication {0}: {1} [{2}]", indication.IndicationType,
                source == null ? string.Empty : string.Join(", ", source.Select(p => p.Key + "=" + p.Value)),
                properties == null ? string.Empty : string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
