/*
 * Gives tasks and repair actions a named log plus helpers that write info messages. The log exists
 * only after InitLog runs, so derived classes must set it before printing.
 */
using ValteMex.Logging;

namespace ValteMex.Licensing.Analysis
{
    internal abstract class LogBase
    {
        #region Members

        private Log logger;

        #endregion

        #region Lifecycle

        public LogBase()
        {                                                
        }

        public LogBase(string logName)
        {
            InitLog(logName);
        }

        #endregion

        #region Protected

        protected void InitLog(string logName)
        {
            logger = new Log(logName);
        }

        /// <summary>
        /// Writes "name: value"; Print("Drive free space (bytes)", 1024) logs "Drive free space
        /// (bytes): 1024".
        /// </summary>
        protected void Print(string subTaskName, object value)
        {
            logger.InfoFormat("{0}: {1}", subTaskName, value);
        }
        
        
        protected void Print(string message)
        {
            logger.Info(message);
        }

        protected void PrintFormat(string format, params object[] args)
        {
            logger.InfoFormat(format, args);
        }

        protected Log Log
        {
            get {return logger; }
        }

        #endregion
    }
}
