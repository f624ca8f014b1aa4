/*
 * Marks whether a business-layer proxy is pooled; a non-pooled proxy shuts its channel down on
 * Dispose.
 */
namespace ValteMex.VIM.Common
{
    public enum BusinessLayerProxyType
    {
        Pool,
        NoPool
    }
}
