namespace ValteMex.Orion.Core.Models.Alerting
{
	/// <summary>
	/// Interface to extract field value
	/// </summary>
	public interface IEnumFieldValueExtractor
	{
		/// <summary>
		/// Returns the value.
		/// </summary>
		string GetEnumFieldValue(string objectType, string fieldRefId, string value);
	}
}
