/*
 * Plain enum of VM tools states, with explicit values from 0 to 4.
 */
namespace ValteMex.VIM.Common.Models
{
	public enum VMToolsStatusType
	{
		Unknown = 0,
		ToolsOld = 1,
		ToolsNotInstalled = 2,
		ToolsNotRunning = 3,
		ToolsOk = 4
	}
}
