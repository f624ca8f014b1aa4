/*
 * An ITaskGroup whose description and task list come from the caller; the list is kept by
 * reference as passed, not copied.
 */
using System.Collections.Generic;

namespace ValteMex.Diagnostics.Model
{
    internal class BasicTaskGroup : ITaskGroup
    {
        public BasicTaskGroup(string description, List<ITask> tasks)
        {
            Description = description;
            Tasks = tasks;
        }

        public string Description { get; private set; }

        public List<ITask> Tasks { get; private set; }
    }
}
