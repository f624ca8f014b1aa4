/*
 * Log level names drawn from several logging conventions, numbered 0 to 16 in declaration order,
 * with OFF as zero.
 */
namespace LogAdjuster
{
    public enum LogLevel
    {
        OFF = 0,
        VERBOSE = 1,
        TRACE = 2,
        DEBUG = 3,
        INFO = 4,
        WARN = 5,
        ERROR = 6,
        ALL = 7,
        ALERT = 8,
        CRITICAL = 9,
        EMERGENCY = 10,
        FATAL = 11,
        FINE = 12,
        FINER = 13,
        FINEST = 14,
        NOTICE = 15,
        SEVERE = 16
    }
}
