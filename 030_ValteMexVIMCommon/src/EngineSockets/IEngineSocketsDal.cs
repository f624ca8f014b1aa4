/*
 * Internal data-access contract that returns the EngineSocket record for one engine id.
 */
namespace ValteMex.VIM.Common.EngineSockets
{
	internal interface IEngineSocketsDal
	{
		EngineSocket GetEngineSocket(int engineId);
	}
}
