/*
 * Options for evaluating an alert condition: the alert owner, two flags about reusing the objects
 * triggered by a first evaluation, and an optional provider that supplies those objects.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Alerting
{
    public class ConditionEvaluationContext
    {
        /// <summary>
        /// When true evaluation will be skipped when you have no triggered objects from first evaluation
        /// </summary>
        public bool SkipEvaluationWhenNoTriggeredObjects { get; set; }
    
        /// <summary>
        /// When true evaluation will limit result to triggered objects from first evaluation
        /// </summary>
        public bool LimitByTriggeredObjects { get; private set; }

        public string AlertOwner { get; private set; }

        private readonly ITriggeredObjectsProvider _triggeredObjectsProvider;

        public ConditionEvaluationContext():this(null)
        {
        }

        public ConditionEvaluationContext(string alertOwner)
        {
            SkipEvaluationWhenNoTriggeredObjects = LimitByTriggeredObjects = false;
            _triggeredObjectsProvider = null;
            AlertOwner = alertOwner;
        }

        /// <summary>
        /// If either flag is set, a provider is required, otherwise InvalidOperationException is
        /// thrown; with both flags false a null provider is accepted.
        /// SkipEvaluationWhenNoTriggeredObjects keeps a public setter, so it can be switched on
        /// later without passing this check.
        /// </summary>
        public ConditionEvaluationContext(string alertOwner, bool skipEvaluationWhenNoTriggeredObjects, bool limitByTriggeredObjects, ITriggeredObjectsProvider triggeredObjectsProvider)
        {
            if ((skipEvaluationWhenNoTriggeredObjects || limitByTriggeredObjects) && triggeredObjectsProvider == null)
                throw new System.InvalidOperationException("triggeredObjectsProvider is required");

            AlertOwner = alertOwner;
            SkipEvaluationWhenNoTriggeredObjects = skipEvaluationWhenNoTriggeredObjects;
            LimitByTriggeredObjects = limitByTriggeredObjects;
            _triggeredObjectsProvider = triggeredObjectsProvider;
        }

        public ICollection<string> GetTriggeredObjects()
        {
            // Without a provider, callers get an empty array, not null.
            if(_triggeredObjectsProvider!=null)
                return _triggeredObjectsProvider.GetTriggeredObjects();
            else
                return new string[0];
        }
    }
}
