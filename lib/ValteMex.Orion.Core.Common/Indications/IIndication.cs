/*
 * An event that carries two property bags: its own metadata and its source instance's properties.
 */
using ValteMex.InformationService.Contract2;

namespace ValteMex.Orion.Core.Common.Indications
{
    public interface IIndication
    {
        string IndicationType { get; }

        PropertyBag GetIndicationProperties();

        PropertyBag GetSourceInstanceProperties();
    }
}
