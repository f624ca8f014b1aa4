/*
 * Names the protocol type of a discovered protocol.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveredProtocol
	{
		string ProtocolType { get; }
	}
}
