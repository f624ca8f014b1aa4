/*
 * Two status constants, both equal to 1, for agent plugin installation and for agent connection.
 */
namespace ValteMex.VIM.Common.Constants
{
	public class Agent
	{
		public const int AgentPluginInstalledStatus = 1;
		public const int AgentConnectedStatus = 1;
	}
}
