/*
 * Lists the environments an action context reports through EnviromentType.
 */
namespace ValteMex.Orion.Core.Models.Actions
{
	public enum ActionEnviromentType
	{
		Alerting,
		Reporting,
		WorldMap
	}
}
