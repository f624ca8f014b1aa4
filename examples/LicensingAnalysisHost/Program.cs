using System;
using System.IO;
using Microsoft.Win32;
using ValteMex.Licensing.Analysis;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Store;
using ValteMex.Logging;

namespace LicensingAnalysisHost
{
    /// <summary>
    /// Plays the host of the licensing analysis on a machine with the product installed (its store folder and licence
    /// key are there; no licence store is): runs the environment and licence report, then the licence store tests,
    /// and prints both (the report through the log, to the console).
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            Log.Configure(null);
            Directory.CreateDirectory(LicenseStoreDAL.StoreRootPath);
            Registry.LocalMachine.CreateSubKey(RegistryUtil.RegRoot).Close();

            new DiagnosticTaskRunner().Run();

            var runner = new TestRunner();
            TestRunResult result = runner.Run();
            foreach (var test in runner.DetailedResults.Results)
            {
                Console.WriteLine("{0}: {1}", test.TestName, test.Result);
            }
            Console.WriteLine("Licence store tests: {0}", result);
            return 0;
        }
    }
}
