using System;

namespace ValteMex.Licensing.Analysis
{
	/// <summary>
	/// Represents an exception while running a repair action
	/// </summary>
    [Serializable]
    public class RepairActionFailedException : ApplicationException
    {
        /// <summary>
        /// Standard exception constructors; PerformRepair wraps the real failure as the inner
        /// exception.
        /// </summary>
        public RepairActionFailedException() { }
        public RepairActionFailedException(string message) : base(message) { }
        public RepairActionFailedException(string message, Exception innerException) : base(message, innerException) { }        
	}
}
