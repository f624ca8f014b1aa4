/*
 * Holds shared application stack strings: the schema namespace, the All and None participation
 * matches, and ${...} placeholder tokens for table, join, primary key and root entity references.
 */
namespace ValteMex.Orion.Core.Models.AppStack
{
	public static class AppstackConstants
	{
		public const string SchemaNamespace = "http://schemas.valtemex.com/2014/Orion/Appstack";
		public const string ParticipationMatchAll = "All";
		public const string ParticipationMatchNone = "None";
		public const string JoinTokenEntityRef = "${tableref}";
		public const string JoinTokenJoinRef = "${pf}";
		public const string PropertyTokenPrimaryKey = "${primarykey}";
		public const string PropertyTokenRootEntity = "${rootentity}";
	}
}
