/*
 * Turns the program's arguments into CommandLineData. It prints the usage line, then echoes and
 * logs the arguments. It accepts only two forms: a leading /use or -use followed by a file name,
 * or /?, which ends the process.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace LogAdjuster
{
    internal class CommandLineHelper
    {
        private static readonly ValteMex.Logging.Log _log = new ValteMex.Logging.Log();

        private static void WriteHeaderToCmd()
        {
            Console.WriteLine();
            Console.WriteLine("Available command line arguments: /Use fileName.xml");
        }

        public static void ParseArguments(string[] args)
        {
            // Write header
            WriteHeaderToCmd();

            // Echo all command line args [delimited with a space]
            StringBuilder sb = new StringBuilder("Command line arguments: ");
            foreach (String cmdLine in args) { sb.Append(cmdLine).Append(" "); }
            LogHelper.WriteInfo(sb.ToString());

            // Reset first so that every path that finds no valid switch leaves the UI enabled.
            CommandLineData.DontShowUI = false;
            if (args.Length >= 1)
            {
                if (args[0].StartsWith("/") || args[0].StartsWith("-"))
                {
                    // The prefix character is dropped and the rest is compared ignoring case, so
                    // "-USE cfg.xml" sets the file name and suppresses the UI; "/use" with no file
                    // name falls through to the no-valid message.
                    if (args[0].Substring(1).Equals("use", StringComparison.OrdinalIgnoreCase) && args.Length > 1)
                    {
                        LogHelper.WriteInfo("Command line argument 'Use' parsed filename as {0}", args[1]);
                        CommandLineData.UserConfigFileName = args[1];
                        CommandLineData.DontShowUI = true;
                        return;
                    }
                    // This check is exact and case-sensitive; the process exits with code 1 after
                    // only the usage line and the argument echo.
                    if (args[0].Substring(1).Equals("?"))
                    {
                        CommandLineData.DontShowUI = true;
                        Environment.Exit(1);
                    }
                }
            }

            LogHelper.WriteInfo("No valid command line arguments found");
        }

    }


}
