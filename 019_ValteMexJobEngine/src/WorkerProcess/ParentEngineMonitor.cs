/*
 * Runs inside a worker process, watches the engine process with the given id and signals the
 * shared shutdown event when that process exits. It returns once the event is set, whether by this
 * loop or by anything else.
 */
using System;
using System.Threading;
using ValteMex.Logging;
using log4net;

namespace ValteMex.JobEngine.WorkerProcess
{
    internal static class ParentEngineMonitor
    {
        private static readonly Log log = new Log();
        public static void CheckEngineProcess(int enginePid, EventWaitHandle shutdownEvent)
        {
            Thread.CurrentThread.Name = "CheckEngineProcess";

            if (shutdownEvent == null)
                throw new ArgumentNullException("shutdownEvent");

            System.Diagnostics.Process testEngineProcess = System.Diagnostics.Process.GetProcessById(enginePid);
            while (true)
            {
                // The event is checked without blocking, then the loop waits up to 100 ms for the
                // parent to exit. A shutdown signalled elsewhere is therefore noticed within about
                // 100 ms.
                if (!shutdownEvent.WaitOne(0, false))
                {
                    if (testEngineProcess.WaitForExit(100))
                    {
                        log.Info("Detected parent process died, notify shutdown");
                        shutdownEvent.Set();
                        break;
                    }
                } else {  break; }
            }
        }
    }
 }
