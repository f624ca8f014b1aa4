using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions.Contexts
{
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion",Name = "GeolocationActionContext")]
	public class GeolocationActionContext : ActionContextBase
	{
		[DataMember]
		public override ActionEnviromentType EnviromentType => ActionEnviromentType.WorldMap;

		/// <summary>
		/// Prints only the environment, because this class declares no members of its own to add.
		/// </summary>
		public override string ToString() => $"{nameof(EnviromentType)}: {EnviromentType}";
	}
}
