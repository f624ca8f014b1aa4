/*
 * Base for protocol contexts. Every subclass shares the item type label Protocol and must state
 * its own protocol type.
 */
namespace ValteMex.Orion.Discovery.Contract.Protocols
{
    using Orion.Core.Models.Interfaces;

    public abstract class DiscoveredProtocolContextBase : DiscoveredItem, IDiscoveredProtocol
    {
        private const string ItemTypeName = "Protocol";

        public abstract string ProtocolType { get; }

        public DiscoveredProtocolContextBase() : base(ItemTypeName)
        {
        }
    }
}
