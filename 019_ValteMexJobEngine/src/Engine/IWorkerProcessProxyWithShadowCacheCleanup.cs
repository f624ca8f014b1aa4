/*
 * Joins the worker process proxy and job execution engine contracts, adding a settable
 * Action<string> named CallbackOnErrorClearShadowCopy.
 */
using System;
using ValteMex.Logging;
using ValteMex.JobEngine;

namespace ValteMex.JobEngine.Engine
{
    internal interface IWorkerProcessProxyWithShadowCacheCleanup : IWorkerProcessProxy, IJobExecutionEngine, IDisposable
    {
        Action<string> CallbackOnErrorClearShadowCopy { get; set; }
    }
}
