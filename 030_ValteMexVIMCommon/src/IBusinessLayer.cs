/*
 * Marker interface with no members; the pool interceptor requires every pooled business layer
 * contract to implement it.
 */
namespace ValteMex.VIM.Common
{
    public interface IBusinessLayer
    {
    }
}
