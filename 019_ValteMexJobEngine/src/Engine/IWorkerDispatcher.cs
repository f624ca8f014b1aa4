/*
 * Sends active jobs to workers or cancels them there; dispatch failures are reported through
 * DispatchError.
 */
using System;

namespace ValteMex.JobEngine.Engine
{
    internal interface IWorkerDispatcher
    {
        event EventHandler<DispatchErrorEventArgs> DispatchError;

        void Dispatch(ActiveJobSnapshot activeJob);

        void Cancel(ActiveJobSnapshot activeJob);
    }
}
