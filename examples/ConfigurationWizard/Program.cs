// Plays the configuration wizard: creates the host and the plug-in, runs the config patches, then each component's step
// of the plug-in in order, and prints what each step did. Usage: ConfigurationWizard.exe [SQL server] [database]
// (default 127.0.0.1 and Orion: with no SQL Server there, the database steps stop at the database call).
using System;
using System.IO;
using ValteMex.ConfigurationWizard.Common;

namespace ConfigurationWizard
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var host = new Host(AppDomain.CurrentDomain.BaseDirectory);
            host.Database.ServerName = args.Length > 0 ? args[0] : "127.0.0.1";
            host.Database.DatabaseName = args.Length > 1 ? args[1] : "Orion";
            host.Plugins.Add(new CorePlugin());

            Console.WriteLine("Config patches");
            new ConfigPatchExecutor().ExecutePatches(host);

            int failed = 0;
            foreach (IOrionConfigPlugin plugin in host.Plugins)
            {
                foreach (IComponentInfo component in plugin.Info.Components)
                {
                    Console.WriteLine("{0}: {1}", plugin.Info.Name, component.Name);
                    try
                    {
                        plugin.DoConfig(host, component,
                            (message, step, total) => Console.WriteLine("  [{0}/{1}] {2}", step, total, message),
                            (message, type) => Console.WriteLine("  {0}: {1}", type, message));
                        Console.WriteLine("  done");
                    }
                    catch (Exception ex)
                    {
                        failed++;
                        Console.WriteLine("  failed: {0}: {1}", ex.GetType().Name, ex.Message);
                    }
                }
            }
            return failed == 0 ? 0 : 2;
        }
    }
}
