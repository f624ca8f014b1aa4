/*
 * Wraps a log4net logger named after a type or a name. The standard levels go straight to log4net,
 * while Trace and Verbose, which ILog lacks, are written through the underlying ILogger. Configure
 * loads and watches an XML config file and falls back to basic setup when the file is missing.
 * Block returns a disposable that logs a scope's entry and exit at debug level.
 */
using System;
using System.Diagnostics;
using System.IO;
using log4net;
using log4net.Config;
using log4net.Core;

namespace ValteMex.Logging
{
    /// <summary>
    /// The product's logger: a thin layer over log4net that names the logger after the class that creates it.
    /// </summary>
    public class Log
    {
        private static readonly Type declaringType = typeof(Log);

        private readonly ILog log;

        /// <summary>
        /// Takes the type of the calling method, one stack frame up. A static field initialised in
        /// a class therefore gets a logger named after that class. If no method is found, Log
        /// itself names the logger.
        /// </summary>
        public Log()
            : this(new StackFrame(1, false).GetMethod()?.DeclaringType ?? declaringType)
        {
        }

        public Log(Type type)
        {
            log = LogManager.GetLogger(type);
        }

        public Log(string name)
        {
            // Named loggers are looked up in the repository of this assembly.
            log = LogManager.GetLogger(typeof(Log).Assembly, name);
        }

        public static void Configure(string configFile)
        {
            // An empty name means the application's own config file. A relative name is resolved
            // against the application base directory, so "log.config" becomes
            // BaseDirectory\log.config.
            if (string.IsNullOrEmpty(configFile))
                configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            else if (!Path.IsPathRooted(configFile))
                configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFile);

            var file = new FileInfo(configFile);
            // ConfigureAndWatch reloads the settings whenever the file changes.
            if (file.Exists)
                XmlConfigurator.ConfigureAndWatch(file);
            else
                BasicConfigurator.Configure();
        }

        public ILogger Logger => log.Logger;

        public bool IsTraceEnabled => log.Logger.IsEnabledFor(Level.Trace);
        public bool IsVerboseEnabled => log.Logger.IsEnabledFor(Level.Verbose);
        public bool IsDebugEnabled => log.IsDebugEnabled;
        public bool IsInfoEnabled => log.IsInfoEnabled;
        public bool IsWarnEnabled => log.IsWarnEnabled;
        public bool IsErrorEnabled => log.IsErrorEnabled;

        public void Trace(object message) => Write(Level.Trace, message, null);
        public void TraceFormat(string format, params object[] args) => WriteFormat(Level.Trace, format, args);
        public void Verbose(object message) => Write(Level.Verbose, message, null);
        public void Verbose(object message, Exception exception) => Write(Level.Verbose, message, exception);
        public void VerboseFormat(string format, params object[] args) => WriteFormat(Level.Verbose, format, args);

        public void Debug(object message) => log.Debug(message);
        public void Debug(object message, Exception exception) => log.Debug(message, exception);
        public void DebugFormat(string format, params object[] args) => log.DebugFormat(format, args);
        public void DebugFormat(IFormatProvider provider, string format, params object[] args) => log.DebugFormat(provider, format, args);

        public void Info(object message) => log.Info(message);
        public void InfoFormat(string format, params object[] args) => log.InfoFormat(format, args);
        public void InfoFormat(IFormatProvider provider, string format, params object[] args) => log.InfoFormat(provider, format, args);

        public void Warn(object message) => log.Warn(message);
        public void Warn(object message, Exception exception) => log.Warn(message, exception);
        public void WarnFormat(string format, params object[] args) => log.WarnFormat(format, args);

        public void Error(object message) => log.Error(message);
        public void Error(object message, Exception exception) => log.Error(message, exception);
        public void ErrorFormat(string format, params object[] args) => log.ErrorFormat(format, args);
        public void ErrorFormat(IFormatProvider provider, string format, params object[] args) => log.ErrorFormat(provider, format, args);

        public void Fatal(object message) => log.Fatal(message);
        public void Fatal(object message, Exception exception) => log.Fatal(message, exception);

        /// <summary>Logs entry to a block at debug level now and its exit when disposed.</summary>
        public IDisposable Block()
        {
            // StackFrame(1) is the method that called Block, so its name labels the entry and exit
            // messages.
            return Block(new StackFrame(1, false).GetMethod()?.Name);
        }

        public IDisposable Block(string name)
        {
            return new LogBlock(this, name);
        }

        private void Write(Level level, object message, Exception exception)
        {
            // Passing declaringType as the caller boundary lets log4net report the real caller's
            // location instead of this wrapper.
            log.Logger.Log(declaringType, level, message, exception);
        }

        private void WriteFormat(Level level, string format, object[] args)
        {
            // The format string is expanded only when the level is enabled, which saves the
            // formatting cost otherwise.
            if (log.Logger.IsEnabledFor(level))
                Write(level, string.Format(format, args), null);
        }

        /// <summary>
        /// Writes "Entering" when constructed and "Leaving" when disposed. Used in a using block,
        /// the exit line appears even when an exception leaves the scope.
        /// </summary>
        private sealed class LogBlock : IDisposable
        {
            private readonly Log owner;
            private readonly string name;

            public LogBlock(Log owner, string name)
            {
                this.owner = owner;
                this.name = name;
                owner.DebugFormat("Entering {0}", name);
            }

            public void Dispose()
            {
                owner.DebugFormat("Leaving {0}", name);
            }
        }
    }
}
