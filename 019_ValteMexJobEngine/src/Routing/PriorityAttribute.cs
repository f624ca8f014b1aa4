using System;

namespace ValteMex.JobEngine.Routing
{
    /// <summary>
    /// Read by CompositeRouterProxyManagerFactory; lower values are ordered first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PriorityAttribute : Attribute
    {
        public const int PriorityDefault = 0;

        /// <summary>
        /// Use this to push a factory behind every other factory, including those without the
        /// attribute.
        /// </summary>
        public const int PriorityLast = int.MaxValue;

        /// <summary>
        /// Priority for ordering of implementation of <see cref="IRouterProxyManager"/>.
        /// </summary>
        /// <param name="priority">Priority of the type on the scale <see cref="PriorityDefault"/>..<see cref="PriorityLast"/></param>
        public PriorityAttribute(int priority)
        {
            Priority = priority;
        }

        /// <summary>
        /// Priority of a type within a priority list.
        /// </summary>
        public int Priority { get; }
    }
}
