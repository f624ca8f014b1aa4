using System;

namespace ValteMex.Licensing.Analysis.RepairActions
{
    /// <summary>
    /// Encapsulates succesfull attempt to repair the license store.
    /// The action contains a subroutine to run including the
    /// information about the current phase, etc.
    /// </summary>
    internal abstract class RepairActionBase : LogBase
    {
        /// <summary>
        /// Read from the base constructor, so overrides must return a constant and must not depend
        /// on fields set in the derived constructor.
        /// </summary>
        public abstract string ActionName { get; }

        internal abstract void Run();

        public RepairActionBase()
        {
            InitLog(this.ActionName);
        }

        /// <summary>
        /// Performs repair action
        /// </summary>
        /// <exception cref="RepairActionFailedException">
        /// The exception is thrown in the case when task fails
        /// </exception>
        public void PerformRepair()
        {
            try
            {
                Run();   
            }
            catch (Exception ex)
            {
                throw new RepairActionFailedException("Repair action failed. See inner exception", ex);
            }
        }
    }
}
