/*
 * Runs the nodes of one active diagnostics suite in an order driven by dependencies. The
 * constructor records each node's full name and depends-on list in NodeInfo and adds new names to
 * the static AdTestDependency.NodeFullNames table. Run relies on the shared TestDependency tracker
 * being assigned first. Each node polls that tracker until its dependencies have passed, one of
 * them has failed, or the wait times out. Each result is then reported back as passed or not run,
 * so tasks waiting on this node can continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ValteMex.Diagnostics.Strings;
using ValteMex.Logging;
using ValteMex.Orion.ActiveDiagnostics.Contract;
using ValteMex.Orion.ActiveDiagnostics.Contract.Results;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics.Model.ActiveDiagnostics
{
    class ActiveDiagnosticsTask : ITask
    {
        private static readonly Log Log = new Log(typeof(ActiveDiagnosticsTask));
        private readonly ActiveDiagnosticsSuiteContract _suiteProxy;

        /// <summary>
        /// The tracker shared between tasks. Run calls its CanRun, IsFailed, GetFailedNode,
        /// AddPassed and AddNotRun methods.
        /// </summary>
        public AdTestDependency TestDependency;

        public string Description { get; private set; }

        public IList<string> Categories { get; private set; }

        public bool ShouldExecute { get; set; }

        public bool IsFinal { get; private set; }

        public bool IsHidden { get; private set; }

        public string SuiteName { get; private set; }
        /// <summary>
        /// Maps each node's full name to its depends-on array, which may be null.
        /// AdTestDependency.Register reads it. If two nodes in one suite share a full name, Add
        /// throws.
        /// </summary>
        public Dictionary<string, string[]> NodeInfo = new Dictionary<string, string[]>();

        /// <summary>
        /// Status codes that count as a pass. Any other CurrentStatus value is recorded as not run.
        /// </summary>
        private class DiagnosticsResult
        {
            public const int Success = 1;
            public const int Warning = 3;
        }

        public ActiveDiagnosticsTask(ActiveDiagnosticsSuiteContract suiteProxy)
        {
            _suiteProxy = suiteProxy;

            Description = _suiteProxy.DisplayName;

            foreach (var node in suiteProxy.Nodes)
            {
                string nodeFull = node.GetFullNameInternal();
                // The table is static, so when the same full name turns up in several suites, the
                // first suite's display names are kept.
                if (!AdTestDependency.NodeFullNames.ContainsKey(nodeFull))
                {
                    AdTestDependency.NodeFullNames.Add(nodeFull, new Tuple<string, string>(Description, node.DisplayName));
                }
                NodeInfo.Add(nodeFull, node.GetDependsOn());
            }

            // Takes the text before the first dot of the first node's full name; for example
            // "Net.Dns" gives "Net". First throws if the suite has no nodes.
            SuiteName = NodeInfo.Keys.First().Split('.')[0];
            Categories = new List<string> { Resources.DIAGNCFGDATA_SO0_17 };
            ShouldExecute = true;
        }

        public void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            Log.DebugFormat("Active diagnostics tasks '{0}' started.", Description);

            // Nodes named as a dependency by more nodes of this suite run first. For example, if A
            // and B both depend on C, C has count 2 and runs before them. The sort is stable, so
            // ties keep the suite's order.
            var nodes = _suiteProxy.Nodes
                .OrderByDescending(n =>
                    NodeInfo.Values
                        .Count(infoValue => infoValue != null && infoValue.Contains(n.GetFullNameInternal())))
                .ToList();

            foreach (var node in nodes)
            {
                string[] dependOn = node.GetDependsOn();
                string nodeInfoKey = node.GetFullNameInternal();
                try
                {
                    bool run = true;
                    var countTime = 0;

                    // Polls every 50 ms. countTime passes 30000 after 601 rounds, about 30 s.
                    // After a timeout, run is still true, so the node runs anyway.
                    while (dependOn != null && !TestDependency.CanRun(dependOn))
                    {
                        Thread.Sleep(50);
                        Log.DebugFormat("'{0}' checking dependencies.", nodeInfoKey);

                        // When a dependency is not run, this node gets an unknown status naming
                        // the failed node's suite and display name. It is also recorded as not
                        // run, so its own dependents stop waiting too.
                        if (TestDependency.IsFailed(dependOn))
                        {
                            Tuple<string, string> failedNode = TestDependency.GetFailedNode(dependOn);
                            node.SetUnknownStatus(failedNode.Item1, failedNode.Item2);
                            TestDependency.AddNotRun(nodeInfoKey);
                            Log.DebugFormat("Dependency failed for '{0}'.", Description);
                            run = false;
                            break;
                        }

                        countTime += 50;

                        if (countTime > 30000)
                        {
                            Log.DebugFormat("'{0}' timed out.", nodeInfoKey);
                            break;
                        }
                    }

                    if (run)
                    {
                        DiagnosticNode result = node.Run();
                        if (result.CurrentStatus == DiagnosticsResult.Success ||
                            result.CurrentStatus == DiagnosticsResult.Warning)
                        {
                            Log.DebugFormat("'{0}' success.", nodeInfoKey);
                            TestDependency.AddPassed(nodeInfoKey);
                        }
                        else
                        {
                            Log.DebugFormat("'{0}' failed.", nodeInfoKey);
                            TestDependency.AddNotRun(nodeInfoKey);
                        }
                    }
                    else
                    {
                        Log.DebugFormat("'{0}' not run.", nodeInfoKey);
                        TestDependency.AddNotRun(nodeInfoKey);
                    }
                }
                catch (Exception exception)
                {
                    Log.DebugFormat("Active diagnostics tasks error: {0}", exception);
                    TestDependency.AddNotRun(nodeInfoKey);
                }
            }
            Log.DebugFormat("Active diagnostics tasks '{0}' finished.", Description);
        }
    }
}
