/*
 * Logs the version of the assembly this code is loaded from, which is the diagnostics assembly
 * itself.
 */
using System;
using System.Reflection;

namespace ValteMex.Licensing.Analysis.Tasks
{
    /// <summary>
    /// Logs the version of the diagnostics assembly.
    /// </summary>
    class DiagnosticsVersionTask : TaskBase
    {
        public override string TaskName
        {
            get { return "Diagnostics Version Task"; }
        }

        internal override void Run()
        {
            // GetExecutingAssembly is the assembly holding this method, not the host application.
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();            
            Print("Licensing Diagnostics version", assemblyName.Version);
        }
    }
}
