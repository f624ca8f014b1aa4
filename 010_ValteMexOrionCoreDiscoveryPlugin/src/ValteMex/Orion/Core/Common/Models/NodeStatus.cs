/*
 * Node states. Unknown is zero, the enum's default value.
 */
namespace ValteMex.Orion.Core.Common.Models
{
    public enum NodeStatus
    {
        Unknown = 0,
        UP = 1,
        Down = 2
    }
}
