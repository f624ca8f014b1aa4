// Stand-in for the Active Diagnostics result of one suite, as the product exports it in JSON.
using System.Collections.Generic;

namespace ValteMex.Orion.ActiveDiagnostics.Contract.Results
{
    public class DiagnosticSuite
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public List<DiagnosticNode> DiagnosticNodes { get; set; }
    }
}
