/*
 * Contract for a named group that holds a list of tasks.
 */
using System.Collections.Generic;

namespace ValteMex.Diagnostics.Model
{
    interface ITaskGroup
    {
        string Description { get; }

        List<ITask> Tasks { get; }
    }
}
