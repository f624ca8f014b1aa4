/*
 * Gives an evaluator its context and active objects, and takes its results, stop signal and
 * errors.
 */
using System;

namespace ValteMex.Orion.Core.Models.Alerting
{
	public interface IConditionEvaluatorContext : IActiveObjectsProvider
	{
		ConditionEvaluationContext ConditionEvaluationContext { get; }
		void OnNext(AlertConditionEvaluateResult result);
		void OnStop();
		void OnError(string message, Exception ex);
	}
}
