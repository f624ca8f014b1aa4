// Stands in for SmartThreadPool's IWorkItemsGroup.
using System;

namespace Amib.Threading
{
    public interface IWorkItemsGroup
    {
        void QueueWorkItem<T>(Action<T> action, T arg);
    }
}
