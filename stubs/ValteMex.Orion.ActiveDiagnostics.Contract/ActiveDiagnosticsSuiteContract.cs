// Stand-in for one Active Diagnostics suite of the contract.
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.ActiveDiagnostics.Contract.Results;

namespace ValteMex.Orion.ActiveDiagnostics.Contract
{
    public class ActiveDiagnosticsSuiteContract
    {
        public ActiveDiagnosticsSuiteContract(DiagnosticSuite suite)
        {
            DisplayName = suite.DisplayName;
            Nodes = (suite.DiagnosticNodes ?? new List<DiagnosticNode>()).Select(n => new ActiveDiagnosticsNodeContract(suite, n)).ToList();
        }

        public string DisplayName { get; private set; }

        public IList<ActiveDiagnosticsNodeContract> Nodes { get; private set; }
    }
}
