/*
 * Pairs one evaluation timestamp with a list of per-object result items. Both constructors refuse
 * a null list.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Special object returned by alert conditions
    /// </summary>
    public sealed class AlertConditionEvaluateResult
    {
        public DateTime TimeStamp { get; set; }

        public IList<AlertConditionResultItem> Results { get; set; }

        /// <summary>
        /// Wraps the single item in a new one-element list and delegates. Only the list is checked,
        /// so a null item gives a list holding null.
        /// </summary>
        public AlertConditionEvaluateResult(DateTime timeStamp, AlertConditionResultItem result)
            : this(timeStamp, new List<AlertConditionResultItem>() {result})
        {
        }

        public AlertConditionEvaluateResult(DateTime timeStamp, IList<AlertConditionResultItem> results)
        {
            if (results == null)
            {
                throw new ArgumentNullException("results");
            }

            this.TimeStamp = timeStamp;
            this.Results = results;
        }
    }
}
