/*
 * Identifies a technology by ID, display name and target entity.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface ITechnology
	{
		string TechnologyID { get; }
		string DisplayName { get; }
		string TargetEntity { get; }
	}
}
