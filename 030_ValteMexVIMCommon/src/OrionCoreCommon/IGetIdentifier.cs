/*
 * Exposes an item's ID, which Collection uses as the item's key.
 */
namespace ValteMex.Orion.Core.Common.Models
{
    public interface IGetIdentifier<out T>
    {
        T ID { get; }
    }
}
