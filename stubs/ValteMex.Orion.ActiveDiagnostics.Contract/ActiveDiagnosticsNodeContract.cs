// Stand-in for one Active Diagnostics test of the contract: a run records the finish time of the test's
// outcome as Suites.json holds it.
using System;
using ValteMex.Orion.ActiveDiagnostics.Contract.Results;

namespace ValteMex.Orion.ActiveDiagnostics.Contract
{
    public class ActiveDiagnosticsNodeContract
    {
        private const int UnknownStatus = 0;

        private readonly DiagnosticSuite _suite;
        private readonly DiagnosticNode _node;

        public ActiveDiagnosticsNodeContract(DiagnosticSuite suite, DiagnosticNode node)
        {
            _suite = suite;
            _node = node;
        }

        public string DisplayName
        {
            get { return _node.DisplayName; }
        }

        public string GetFullNameInternal()
        {
            return _suite.Name + "." + _node.TextId;
        }

        public string[] GetDependsOn()
        {
            return _node.DependsOn;
        }

        public void SetUnknownStatus(string suiteName, string nodeName)
        {
            _node.CurrentStatus = UnknownStatus;
            _node.Description = string.Format("Not run because '{1}' of '{0}' did not pass.", suiteName, nodeName);
            _node.FinishTime = DateTime.Now;
        }

        public DiagnosticNode Run()
        {
            _node.FinishTime = DateTime.Now;
            return _node;
        }
    }
}
