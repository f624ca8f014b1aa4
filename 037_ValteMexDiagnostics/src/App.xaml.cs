/*
 * Starts the application in an en-US UI culture, configures logging and registers a string
 * resource manager, then picks one of two modes. With any command-line arguments it runs
 * diagnostics headlessly and shuts down. Without arguments it shows the main window bound to a
 * collector that wraps an engine loaded from the executable's folder. On the command line, the
 * first argument is the output zip path and the second is the log-age limit in days. Any further
 * arguments are either task or group names to include, or dash-prefixed switches that exclude
 * categories.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Threading;
using System.Globalization;
using Microsoft.Win32;
using System.Reflection;
using SwCommon = ValteMex.Internationalization.Registrar;
using System.IO.Pipes;
using System.Security.Principal;
using System.Security.AccessControl;
using ValteMex.Logging;
using ValteMex.Diagnostics.Strings;
using ValteMex.Orion.Core.Common;
using ValteMex.Diagnostics.Model;
using ValteMex.Diagnostics.ViewModel;
using ValteMex.Diagnostics.View;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    partial class App : Application
    {
        public const int DefaultIgnoreLogFilesOlderThanDays = 5;
        private static readonly Log Log = new Log();

        /// <summary>
        /// Application OnStartup handler
        /// </summary>
        /// <param name="e">startup event arguments</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            Log.Configure(string.Empty);
            var registrar = SwCommon.RootResourceManagerRegistrar.CreateResourceManagerLazy("CyroVik.Strings.Resources, CyroVik.Strings", string.Empty, string.Empty, true);
            SwCommon.RootResourceManagerRegistrar.Instance.Register("CyroVik.Strings", registrar);
            // Any argument at all selects headless mode, and Shutdown follows so the process ends
            // without ever showing a window.
            if (e.Args.Length > 0)
            {
                RunWithoutGui(e.Args);
                Shutdown();
            }
            else
            {
                // Software-only rendering is set before the window is created, so it applies to
                // the whole GUI session.
                RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                MainWindow window1 = new MainWindow();
                window1.DataContext = new DiagnosticsCollector(CreateDiagnosticsEngine());
                window1.Show(); 
            }
        }
        
        /// <summary>
        /// create diagnostics engine
        /// </summary>
        /// <returns></returns>
        private static DiagnosticsEngine CreateDiagnosticsEngine()
        {
            // Task groups are loaded from the directory that holds the entry assembly, so plugins
            // must sit next to the executable.
            var pluginsPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            var engine = new DiagnosticsEngine(new DirectoryInfo(pluginsPath));
            Log.DebugFormat("{0} task groups loaded from {1}", engine.Groups.Count, pluginsPath);

            return engine;
        }

        /// <summary>
        /// perform diagnostics task silently
        /// </summary>
        /// <param name="args"></param>
        private static void RunWithoutGui(string[] args)
        {
            using (var engine = CreateDiagnosticsEngine())
            {
                // The caller only enters this method when at least one argument exists, so args[0]
                // is always present.
                engine.OutputZipFile = args[0];

                int ignoreLogFilesOlderThanDays = DefaultIgnoreLogFilesOlderThanDays;
                // TryParse writes 0 on failure, so the default is restored. For example, "abc"
                // gives 0, which is reset to 5. A missing second argument keeps 5.
                if (args.Length > 1 && !int.TryParse(args[1], out ignoreLogFilesOlderThanDays))
                {
                    ignoreLogFilesOlderThanDays = DefaultIgnoreLogFilesOlderThanDays;
                }

                // Only a third argument onward names tasks; the output path and the day count are
                // removed from the copy below.
                if (args.Length > 2)    
                {
                    Log.DebugFormat("Arguments passed: {0}", string.Join(", ", args));
                    var taskNamesList = new List<string>(args);
                    taskNamesList.RemoveRange(0, 2);
                    // A single dash-prefixed entry switches the whole list to exclude mode. For
                    // example, "out.zip 7 -nologs Foo" excludes log files, and "Foo" is then
                    // reported as an unknown switch.
                    if (taskNamesList.Any(t => t.StartsWith("-")))
                        ExcludeCategories(taskNamesList, engine);                    
                    else    
                        IncludeTasks(taskNamesList, engine);
                }
                
                var message = string.Format("Diagnostics will be generated to {0}, ignoring log files older than {1} days.", engine.OutputZipFile, ignoreLogFilesOlderThanDays);
                Log.Info(message);
                engine.RunTasks(ignoreLogFilesOlderThanDays, null);
            }
        }

        /// <summary>
        /// Include tasks from passed in argument string[]
        /// </summary>
        /// <param name="taskNamesList"></param>
        /// <param name="engine"></param>
        private static void IncludeTasks(List<string> taskNamesList, DiagnosticsEngine engine)
        {
            // Every task is disabled first, so only names that match run. A list that matches
            // nothing leaves no task enabled.
            engine.Groups.ForEach(x => x.Tasks.ForEach(y => y.ShouldExecute = false));
            // A task matches when its own description or its group's description equals a name, so
            // naming a group enables all its tasks. The comparison is ordinal and case-sensitive.
            var tasks = engine.Groups.SelectMany(x => x.Tasks.Where(task => taskNamesList.Any(y => string.Equals(task.Description,y) || string.Equals(x.Description, y)))).ToList();
            Log.DebugFormat("Tasks to be executed count: {0}", tasks.Count);
            tasks.ForEach(x => x.ShouldExecute = true);
        }

        /// <summary>
        /// Maps each exclude switch to category titles. "-noconfig" and "-nodb" each cover two
        /// categories, and the "-nopend" list is used only for logging, since that switch matches
        /// by description.
        /// </summary>
        static Dictionary<string, List<string>> excludeArgs = new Dictionary<string,List<string>>()
        {
            {"-noad", new List<string>(){Strings.Resources.DIAGNCFGDATA_SO0_17}},
            {"-nodump", new List<string>(){Strings.Resources.Diagnostics_Carsh_Dumps_Category_Title}},
            {"-nologs", new List<string>(){Strings.Resources.Diagnostics_Log_Files_Category_Title}},
            {"-noconfig", new List<string>(){Strings.Resources.Diagnostics_Configuration_Files_Category_Title,Strings.Resources.Diagnostics_Database_Configuration_and_Statistics_Category_Title}},
            {"-nosys", new List<string>(){Strings.Resources.Diagnostics_System_Information_Category_Title}},
            {"-nodb", new List<string>(){Strings.Resources.Diagnostics_Database_Data_Category_Title,Strings.Resources.Diagnostics_Database_Credential_Title}},
            {"-nopend", new List<string>(){"Pending Windows Updates AD Test"}}
        };                                        

        /// <summary>
        /// Exclude tasks from passed in argument string[]
        /// </summary>
        /// <param name="taskNamesList"></param>
        /// <param name="engine"></param>
        private static void ExcludeCategories(List<string> taskNamesList, DiagnosticsEngine engine)
        {
            foreach (var removeTasks in taskNamesList)
            {
                // The lookup uses the default case-sensitive comparer, so "-NOLOGS" counts as
                // unknown and is skipped.
                if (!excludeArgs.ContainsKey(removeTasks))
                {
                    Log.DebugFormat("Unknown exclude argument: {0}", removeTasks);
                    continue;
                }

                // "-nopend" disables tasks whose description contains "pending windows" in any
                // letter case, regardless of their categories.
                if (removeTasks == "-nopend")
                {                    
                    engine.Groups.ForEach(x => x.Tasks.ForEach(y => { if (y.Description != null && y.Description.ToLower().Contains("pending windows")) y.ShouldExecute = false; Log.DebugFormat("Excluded: {0}", y.Description); }));
                }
                else
                {
                    
                    // A task is disabled when any of its categories appears in the switch's list.
                    // Exclusion only clears ShouldExecute and never sets it, so repeating a switch
                    // changes nothing.
                    engine.Groups.ForEach(x => x.Tasks.ForEach(y => { if (y.Categories.Any(c => excludeArgs[removeTasks].Contains(c))) y.ShouldExecute = false; Log.DebugFormat("Excluded: {0}", y.Description); }));
                }
                foreach (var item in excludeArgs[removeTasks])
                {
                    Log.DebugFormat("Removed category: {0}", item);
                }
            }
        }
    }
}
