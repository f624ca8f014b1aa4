// Stand-in for the Active Diagnostics contract: the suites stand in Suites.json beside the product's program
// (the test engine itself is not here), and the last run's results are exported as JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using ValteMex.Orion.ActiveDiagnostics.Contract.Results;

namespace ValteMex.Orion.ActiveDiagnostics.Contract
{
    public class ActiveDiagnosticsContract : IDisposable
    {
        private readonly IDiagnosticLog _log;
        private readonly List<DiagnosticSuite> _suites;

        public ActiveDiagnosticsContract(string installFolder, IDiagnosticLog log)
        {
            _log = log;
            var suitesFile = Path.Combine(installFolder, "Suites.json");
            _suites = JsonConvert.DeserializeObject<List<DiagnosticSuite>>(File.ReadAllText(suitesFile)) ?? new List<DiagnosticSuite>();
            Suites = _suites.Select(s => new ActiveDiagnosticsSuiteContract(s)).ToList();
            _log.DebugFormat("{0} suites loaded from {1}", Suites.Count(), suitesFile);
        }

        public IEnumerable<ActiveDiagnosticsSuiteContract> Suites { get; private set; }

        public string ExportResultsToFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ActiveDiagnostics");
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, string.Format("ADResults-{0:yyyyMMdd-HHmmss}.json", DateTime.Now));
            File.WriteAllText(path, JsonConvert.SerializeObject(_suites, Formatting.Indented));
            _log.DebugFormat("Results exported to {0}", path);
            return path;
        }

        public void Dispose()
        {
            Suites = Enumerable.Empty<ActiveDiagnosticsSuiteContract>();
        }
    }
}
