using System;
using System.IO;
using ValteMex.Licensing.Analysis;
using ValteMex.Licensing.Framework.Store;
using ValteMex.Logging;

namespace LicensingAnalysisHost
{
    /// <summary>
    /// Plays the host of the licensing analysis: runs its environment and licence report, then the licence store
    /// tests, and prints both (the report through the log, to the console).
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            Log.Configure(null);
            Directory.CreateDirectory(LicenseStoreDAL.StoreRootPath);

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
