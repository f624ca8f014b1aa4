/*
 * Carries an Information Service indication whose two property bags are supplied by the caller.
 * Both getters return the very instances held, so later changes to those bags show up in what the
 * indication reports.
 */
using ValteMex.InformationService.Contract2;

namespace ValteMex.Orion.Core.Common.Indications
{
    /// <summary>
    /// An indication whose source instance and indication properties are given as they are.
    /// </summary>
    public class CommonIndication : Indication
    {
        private readonly PropertyBag sourceInstanceProperties;
        private readonly PropertyBag indicationProperties;

        /// <summary>
        /// Without explicit indication properties, the bag comes from
        /// IndicationHelper.GetIndicationProperties().
        /// </summary>
        public CommonIndication(IndicationType indicationType, PropertyBag sourceInstanceProperties)
            : this(indicationType, sourceInstanceProperties, IndicationHelper.GetIndicationProperties())
        {
        }

        public CommonIndication(IndicationType indicationType, PropertyBag sourceInstanceProperties, PropertyBag indicationProperties)
            : base(indicationType)
        {
            this.sourceInstanceProperties = sourceInstanceProperties;
            this.indicationProperties = indicationProperties;
        }

        public override PropertyBag GetIndicationProperties()
        {
            return indicationProperties;
        }

        public override PropertyBag GetSourceInstanceProperties()
        {
            return sourceInstanceProperties;
        }
    }
}
