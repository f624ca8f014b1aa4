/*
 * StartLogging tags the calling thread with a log4net thread-context property and adds a file
 * appender to the root logger whose filters pass only events carrying that tag. FinishLogging
 * writes closing messages, and Dispose removes and closes the appender and clears the tag. The
 * calls belong in that order on the same thread, because the tag lives in that thread's context.
 */
using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Filter;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace ValteMex.Logging.CustomLogging
{
    /// <summary>
    /// A log file of its own for one job: from StartLogging to FinishLogging everything the starting
    /// thread logs is also written to "&lt;name&gt;.log" in the folder of the program's log file.
    /// </summary>
    public class CustomIndividualLog : IDisposable
    {
        private const string ThreadPropertyName = "CustomIndividualLog";

        private readonly string name;
        private readonly Log log;
        private FileAppender appender;

        public CustomIndividualLog(string name, string loggerName)
        {
            this.name = name;
            this.log = new Log(loggerName);
        }

        public void StartLogging()
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(Log).Assembly);
            // The folder comes from the first file appender found, and without one the application
            // base folder is used.
            var logFile = hierarchy.GetAppenders().OfType<FileAppender>().Select(a => a.File).FirstOrDefault();
            var folder = logFile != null ? Path.GetDirectoryName(logFile) : AppDomain.CurrentDomain.BaseDirectory;

            ThreadContext.Properties[ThreadPropertyName] = name;
            appender = new FileAppender
            {
                Name = ThreadPropertyName + "_" + name,
                File = Path.Combine(folder, name + ".log"),
                AppendToFile = true,
                Layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline")
            };
            // The property filter accepts events whose tag matches and the deny-all filter drops
            // every other event, so other threads stay out of this file.
            appender.AddFilter(new PropertyFilter { Key = ThreadPropertyName, StringToMatch = name });
            appender.AddFilter(new DenyAllFilter());
            appender.ActivateOptions();
            hierarchy.Root.AddAppender(appender);
            // log4net treats an unconfigured hierarchy as disabled, so this flag lets events be
            // written even when nothing else configured logging.
            hierarchy.Configured = true;

            log.DebugFormat("Logging of {0} started", name);
        }

        public void FinishLogging(string message)
        {
            // Without a started appender there is no file, so no closing messages are written.
            if (appender == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(message))
            {
                log.Debug(message);
            }
            log.DebugFormat("Logging of {0} finished", name);
        }

        public void Dispose()
        {
            if (appender == null)
            {
                return;
            }

            ((Hierarchy)LogManager.GetRepository(typeof(Log).Assembly)).Root.RemoveAppender(appender);
            // The appender is removed before it is closed, so no new event reaches a closed
            // appender.
            appender.Close();
            appender = null;
            ThreadContext.Properties.Remove(ThreadPropertyName);
        }
    }
}
