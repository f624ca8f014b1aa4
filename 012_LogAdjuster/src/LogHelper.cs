/*
 * Writes each message both to the console in a level colour and to the shared logger, using the
 * same composite format and arguments for each.
 */
using System;
using ValteMex.Logging;

namespace LogAdjuster
{
    public class LogHelper
    {
        private static readonly Log logger = new Log();

        public static void WriteInfo(string format, params object[] arg)
        {
            // Info leaves the colour gray; warning and error switch colour and restore gray after
            // writing.
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.WriteLine(format, arg);
            logger.InfoFormat(format, arg);
        }

        public static void WriteWarning(string format, params object[] arg)
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(format, arg);
            Console.ForegroundColor = ConsoleColor.Gray;
            logger.WarnFormat(format, arg);
        }

        public static void WriteError(string format, params object[] arg)
        {
            Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine(format, arg);
            Console.ForegroundColor = ConsoleColor.Gray;
            logger.ErrorFormat(format, arg);
        }
    }
}
