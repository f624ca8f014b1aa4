using System.Linq;
using log4net;
using log4net.Appender;

namespace ValteMex.JobEngine.Diagnostics
{
    internal static class LogConfiguration
    {
        /// <summary>
        /// The file of the first file appender configured for log4net; null when none logs to a
        /// file.
        /// </summary>
        public static string RetrieveLogFilePath()
        {
            FileAppender appender = LogManager.GetRepository().GetAppenders().OfType<FileAppender>().FirstOrDefault();
            return appender == null ? null : appender.File;
        }
    }
}
