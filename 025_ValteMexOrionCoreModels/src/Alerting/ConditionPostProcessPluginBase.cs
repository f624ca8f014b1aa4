/*
 * Plugin base whose default post-processing returns the migrated condition unchanged, as the same
 * instance; subclasses must list their net objects.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    public abstract class ConditionPostProcessPluginBase : IConditionPostProcessPlugin
    {
        public abstract string[] NetObjects { get; }

        public virtual Expr PostProcessCondition(Expr migratedCondition)
        {
            return migratedCondition;
        }
    }
}
