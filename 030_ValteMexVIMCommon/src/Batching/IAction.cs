/*
 * Read-only view of a batch action: its type, status, timeout, optional flag and description.
 */
using System;

namespace ValteMex.Batching.Contract
{
    public interface IAction
    {
        string Type { get; }

        ActionStatus Status { get; }

        TimeSpan Timeout { get; }

        bool Optional { get; }

        string Description { get; }
    }
}
