using System;

namespace ValteMex.Logging
{
    /// <summary>
    /// Formatting with a format provider, as the engine's log calls use it.
    /// </summary>
    internal static class LogFormatExtensions
    {
        public static void DebugFormat(this Log log, IFormatProvider provider, string format, params object[] args)
        {
            if (log.IsDebugEnabled)
                log.Debug(string.Format(provider, format, args));
        }

        public static void InfoFormat(this Log log, IFormatProvider provider, string format, params object[] args)
        {
            if (log.IsInfoEnabled)
                log.Info(string.Format(provider, format, args));
        }

        public static void WarnFormat(this Log log, IFormatProvider provider, string format, params object[] args)
        {
            if (log.IsWarnEnabled)
                log.Warn(string.Format(provider, format, args));
        }

        public static void ErrorFormat(this Log log, IFormatProvider provider, string format, params object[] args)
        {
            if (log.IsErrorEnabled)
                log.Error(string.Format(provider, format, args));
        }
    }
}
