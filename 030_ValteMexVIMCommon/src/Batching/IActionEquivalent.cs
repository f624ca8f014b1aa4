/*
 * Lets an action say whether another action counts as equivalent to it.
 */
namespace ValteMex.Batching.Contract
{
    public interface IActionEquivalent
    {
        bool Equivalent(IAction other);
    }
}
