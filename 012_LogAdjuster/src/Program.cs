/*
 * Starts the Windows Forms tool. Logging is configured, the process attaches to its parent's
 * console and arguments are handled, and then the main window runs under a fixed en-US UI culture.
 * It also supplies the localized-string lookup that BooleanParser uses.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Runtime.InteropServices;

using ValteMex.Logging;
using ValteMex.Orion.Core.Common.i18n.Registrar;

namespace LogAdjuster
{
    static class Program
    {
        [DllImport("kernel32.dll")]
        static extern bool AttachConsole(int dwProcessId);
        private const int ATTACH_PARENT_PROCESS = -1;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Log.Configure(string.Empty);

            // Attaching before argument handling lets later console writes reach the launching
            // terminal. The result is ignored, so starting without a console still continues.
            AttachConsole(ATTACH_PARENT_PROCESS);

            CommandLineHelper.ParseArguments(args);

            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LogWindow());
        }

        public static string GetLocalizedProperty(string prefix, string property)
        {
            ResourceManagerRegistrar resourceManagerRegistrar = ResourceManagerRegistrar.Instance;
            string cleanResxKey = resourceManagerRegistrar.CleanResxKey(prefix, property);

            return resourceManagerRegistrar.SearchAll(cleanResxKey, (resourceManagerRegistrar.GetAllResourceManagerIds()));
        }
    }
}
