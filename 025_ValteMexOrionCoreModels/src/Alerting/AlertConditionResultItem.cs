/*
 * One per-object result of a condition check, made of an object id, a caption, a
 * triggered-or-reset state and an optional context. The checking constructors keep the id
 * non-empty and the caption non-null.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    using System;

    public sealed class AlertConditionResultItem
    {
        /// <summary>
        /// string Entity.DomainId / EntityUri
        /// </summary>
        public string ObjectId { get; set; }

        /// <summary>
        /// string Entity.DisplayName
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// True - triggered, False - reseted
        /// </summary>
        public bool State { get; set; }

        /// <summary>
        /// Trigger condition context (e.g. message text, some details)
        /// </summary>
        public AlertEvaluationContext Context { get; set; }

        /// <summary>
        /// Leaves every property at its default with no checks, so ObjectId and Caption start null.
        /// </summary>
        public AlertConditionResultItem()
        {
        }

        /// <summary>
        /// Passes string.Empty as the caption, which gets through the null-only caption check
        /// below.
        /// </summary>
        public AlertConditionResultItem(string objectId, bool state, AlertEvaluationContext context)
            :this (objectId, string.Empty, state, context)
        {
        }

        public AlertConditionResultItem(string objectId, string caption, bool state, AlertEvaluationContext context)
        {
            // Both null and "" are rejected here, and both raise ArgumentNullException; Context is
            // never checked, so null is allowed.
            if (string.IsNullOrEmpty(objectId))
            {
                throw new ArgumentNullException("objectId");
            }
            
            if (caption == null)
            {
                throw new ArgumentNullException("caption");
            }

            this.ObjectId = objectId;
            this.Caption = caption;
            this.State = state;
            this.Context = context;
        }
    }
}
