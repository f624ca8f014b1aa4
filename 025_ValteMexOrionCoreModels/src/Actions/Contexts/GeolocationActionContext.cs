using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions.Contexts
{
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion",Name = "GeolocationActionContext")]
	public class GeolocationActionContext : ActionContextBase
	{
		public override ActionEnviromentType EnviromentType => ActionEnviromentType.WorldMap;

		[DataMember(Name = nameof(EnviromentType))]
		private ActionEnviromentType EnviromentTypeData { get => EnviromentType; set { } }

		/// <summary>
		/// Prints only the environment, because this class holds no state of its own to add.
		/// </summary>
		public override string ToString() => $"{nameof(EnviromentType)}: {EnviromentType}";
	}
}
