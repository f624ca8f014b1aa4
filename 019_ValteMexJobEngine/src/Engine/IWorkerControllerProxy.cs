/*
 * Disposable proxy over the worker controller service that adds a process ID, port, connect, abort
 * and terminate, worker add and remove, and a termination event.
 */
using System;

using ValteMex.JobEngine.WorkerProcess;

namespace ValteMex.JobEngine.Engine
{
	internal interface IWorkerControllerProxy : IWorkerControllerService, IDisposable
	{
        event EventHandler WorkerControllerTerminated;
        
		int ProcessId { get; }
		ushort Port { get; }

		void Connect();
		void Abort();
		void Terminate();
		void AddWorker();
		void RemoveWorker();
	}
}
