using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Models.Alerting
{
	/// <summary>
	/// Every condition-specific method takes both the condition and objectType, so one condition
	/// type can serve several object types.
	/// </summary>
	public interface IConditionType
	{
		string RefID { get; }
		string DisplayName { get; }
		string ViewPath { get; }
		IEntityProvider EntityProvider { get; }
		System.Type AlertConditionType { get; }
		string GetConditionSummaryDescription(AlertCondition condition, string objectType);
		/// <summary>
		/// Without a using for System, IServiceProvider here resolves through
		/// ValteMex.Orion.Common, not the framework type.
		/// </summary>
		void Initialize(IServiceProvider provider);

		ValidationResult Validate(AlertCondition condition, string objectType);

		/// <summary>
		/// Get a condition evaluator for the specified condition.
		/// </summary>
		IConditionEvaluator GetConditionEvaluator(AlertCondition condition, string objectType);

		/// <summary>
		/// Returns true if the condition supports the specified condition chain type
		/// </summary>
		bool SupportsConditionChainType(AlertCondition condition, string objectType, ConditionChainType chainType);
	}
}
