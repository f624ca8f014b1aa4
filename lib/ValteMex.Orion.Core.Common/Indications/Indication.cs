/*
 * The constructor fixes the type name from the enum, and the default indication properties are a
 * fresh bag holding id, time, sequence number and account. Subclasses supply the source
 * properties.
 */
using ValteMex.InformationService.Contract2;

namespace ValteMex.Orion.Core.Common.Indications
{
    public abstract class Indication : IIndication
    {
        protected Indication(IndicationType indicationType)
        {
            IndicationType = IndicationHelper.GetIndicationType(indicationType);
        }

        public string IndicationType { get; private set; }

        public PropertyBag CurrentProperties { get; protected set; }

        public PropertyBag OldProperties { get; protected set; }

        public virtual PropertyBag GetIndicationProperties()
        {
            return IndicationHelper.GetIndicationProperties();
        }

        public abstract PropertyBag GetSourceInstanceProperties();
    }
}
