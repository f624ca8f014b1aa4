/*
 * Process-wide state filled by argument parsing: a user config file name and a skip-UI flag.
 */
namespace LogAdjuster
{
    public static class CommandLineData
    {
        public static string UserConfigFileName
        {
            get;
            set;
        }
        public static bool DontShowUI
        {
            get;
            set;
        }
    }
}
