/*
 * Metadata keys for filter properties: display name override, hard filter, UI removability,
 * visible value limit, keyword search and match mode.
 */
namespace ValteMex.Orion.Core.Models.Filtering
{
	public static class FilterMetadataConstants
	{
		public const string PropertyDisplayNameOverride = "DisplayNameOverride";

		public const string PropertyIsHardFilter = "IsHardFilter";

		public const string PropertyIsUiRemovable = "UiRemovable";

		public const string PropertyVisibleValueLimit = "VisiblePropertiesLimit";

		public const string PropertyIsKeywordSearch = "IsKeywordSearch";

		public const string PropertyMatchMode = "MatchMode";
	}
}
