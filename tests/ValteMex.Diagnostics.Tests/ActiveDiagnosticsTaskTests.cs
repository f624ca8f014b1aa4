/*
 * Checks that results pass across suites through one shared AdTestDependency: both tasks register
 * with it before either runs, the database suite runs first and the web suite after it. Nodes
 * whose dependency chain leads to Connect end with status 0 and a description naming the failed
 * test, while a node without dependencies keeps its status.
 */
using System.Collections.Generic;
using ValteMex.Diagnostics.Model.ActiveDiagnostics;
using ValteMex.Orion.ActiveDiagnostics.Contract;
using ValteMex.Orion.ActiveDiagnostics.Contract.Results;
using Xunit;

namespace ValteMex.Diagnostics.Tests
{
    public class ActiveDiagnosticsTaskTests
    {
        [Fact]
        public void TestsWhoseDependencyFailedAreNotRunAcrossSuites()
        {
            var connect = new DiagnosticNode { TextId = "Connect", DisplayName = "Connect", CurrentStatus = 2 };
            // Dependencies are written as the suite name, a dot, and the node's TextId.
            var query = new DiagnosticNode { TextId = "Query", DisplayName = "Query", CurrentStatus = 1, DependsOn = new[] { "Db.Connect" } };
            var site = new DiagnosticNode { TextId = "Site", DisplayName = "Site", CurrentStatus = 1, DependsOn = new[] { "Db.Query" } };
            var page = new DiagnosticNode { TextId = "Page", DisplayName = "Page", CurrentStatus = 1 };
            // Query is listed before Connect; Connect starts with status 2, and the test expects
            // it to keep that status.
            var database = new ActiveDiagnosticsTask(new ActiveDiagnosticsSuiteContract(new DiagnosticSuite { Name = "Db", DisplayName = "Database", DiagnosticNodes = new List<DiagnosticNode> { query, connect } }));
            var web = new ActiveDiagnosticsTask(new ActiveDiagnosticsSuiteContract(new DiagnosticSuite { Name = "Web", DisplayName = "Web", DiagnosticNodes = new List<DiagnosticNode> { site, page } }));
            var dependency = new AdTestDependency();
            foreach (var task in new[] { database, web })
            {
                // Registering every task before either runs lets the web suite look up nodes of
                // the database suite.
                dependency.Register(task);
                task.TestDependency = dependency;
            }

            database.Run(null, null);
            web.Run(null, null);

            Assert.Equal(2, connect.CurrentStatus);
            // Query's description names Connect together with its suite's display name; Site
            // depends on Query and also ends at 0, while Page, which has no dependencies, keeps 1.
            Assert.Equal(0, query.CurrentStatus);
            Assert.Contains("'Connect' of 'Database'", query.Description);
            Assert.Equal(0, site.CurrentStatus);
            Assert.Equal(1, page.CurrentStatus);
            Assert.Equal(2, dependency.GetOrderFor("Db"));
        }
    }
}
