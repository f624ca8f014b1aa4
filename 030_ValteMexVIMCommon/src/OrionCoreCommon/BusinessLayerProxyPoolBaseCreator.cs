/*
 * Holds a Castle proxy generator and a pool size of 10, both set once in the constructor.
 */
using Castle.DynamicProxy;

namespace ValteMex.Orion.Core.Common
{
    public class BusinessLayerProxyPoolBaseCreator
    {
        public BusinessLayerProxyPoolBaseCreator()
        {
            Generator = new ProxyGenerator();
            PoolSize = 10;
        }

        public ProxyGenerator Generator { get; private set; }

        public int PoolSize { get; private set; }
    }
}
