/*
 * Defines log severities and the callbacks that configuration code uses to report progress, as a
 * step out of a total, and to log messages.
 */
using System;
using ValteMex.ConfigurationWizard.Common.WinAuthentication;

namespace ValteMex.ConfigurationWizard.Common
{
    public enum LogType
    {
        /// <summary>
        /// Error is the first member and has the value 0, so an uninitialised LogType reads as
        /// Error.
        /// </summary>
        [Obsolete("For Error reporting, use ValteMex.Logging.Log directly")]
        Error,
        Message,
        Warning,
        Information
    };

    public delegate void ConfigurationProgressDelegate(string description, int progress, int total);
    public delegate void ConfigurationLogDelegate(string messsage, LogType type); 
}
