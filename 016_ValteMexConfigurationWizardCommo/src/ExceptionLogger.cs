/*
 * Logs an exception through a shared Log instance and discards any error the logging itself
 * raises, so it can be called from catch and cleanup code.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    using System;
    using ValteMex.Logging;

    public static class ExceptionLogger
    {
        static Log m_log = new Log();
        public static void LogError(Exception exception)
        {
            try
            {
                m_log.Error(exception);
            }
            catch
            {
                //swallow exceptions in cleanup/exception handling
            }
        }
    }
}
