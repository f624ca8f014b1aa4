using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.ConfigurationWizard.Plugin.Common;
using MenuItem = ValteMex.ConfigurationWizard.Plugin.Common.MenuItem;
using Xunit;

namespace ValteMex.ConfigurationWizard.Tests
{
    public class ConfigurationWizardTests
    {
        private static readonly ConfigurationProgressDelegate NoProgress = (message, step, total) => { };
        private static readonly ConfigurationLogDelegate NoLog = (message, type) => { };

        [Fact]
        public void DBConfigProcessor_SplitsTheScriptOnGoLines_WithoutComments_AndWithTheOwnerSet()
        {
            var connection = new RecordingConnection();

            Assert.True(DBConfigProcessor.Process(connection, NoProgress, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Upgrade.sql"), NoLog));

            Assert.Equal(3, connection.Executed.Count);
            Assert.Contains("create table dbo.Module_Settings (Name", connection.Executed[0]);
            Assert.DoesNotContain("Views of the module", connection.Executed[0]);
            Assert.Contains("create view [dbo].[Module_View] as", connection.Executed[1]);
            Assert.Contains("insert into Module_Settings values ('Version', '1.0')", connection.Executed[2]);
            Assert.DoesNotContain("inline comment", connection.Executed[2]);
        }

        [Fact]
        public void DBConfigProcessor_AMissingScriptFailsTheStep()
        {
            Assert.Throws<ConfigurationException>(() => DBConfigProcessor.Process(new RecordingConnection(), NoProgress, "/nonexistent/Upgrade.sql", NoLog));
        }

        [Fact]
        public void DefineNavigation_RunsUpToTheDatabase()
        {
            IList<MenuItem> items = new List<MenuItem> { new MenuItem("Summary", "/Orion/NPM/Summary.aspx", "NPM summary", new Guid("6E5E3F37-0C11-4F4B-9A76-1C3D0D1D7D21")) };
            // The plug-ins reach the (internal) navigation helper through ModuleHelper.
            var defineNavigation = typeof(OrionConfigPlugin).Assembly.GetType("ValteMex.ConfigurationWizard.Plugin.Common.NavigationHelper").GetMethod("DefineNavigation");

            var error = Assert.Throws<TargetInvocationException>(() => defineNavigation.Invoke(null, new object[] { "NPM", items, (byte)3, NoLog }));
            Assert.IsType<SqlException>(error.InnerException);
        }
    }
}
