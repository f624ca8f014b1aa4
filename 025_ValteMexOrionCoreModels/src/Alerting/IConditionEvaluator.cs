/*
 * Started with a context, evaluates a condition; disposable; may run asynchronously.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
	public interface IConditionEvaluator : System.IDisposable
	{
		void Start(IConditionEvaluatorContext context);

		bool IsAsync { get; }
	}
}
