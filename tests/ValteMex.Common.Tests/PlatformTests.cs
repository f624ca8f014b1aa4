/*
 * Checks the platform wrappers against the machine they run on: registry-backed counter switches,
 * the 32-bit software registry view, the extended registry helper's refusal, event log writes and
 * a counter category. Each test first writes real state, such as registry keys under HKLM, an
 * event store or a counter category, and then reads it back through the wrapper. The suite
 * therefore needs the rights to create all of these.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using ValteMex.Common.Diagnostics;
using ValteMex.Common.Utility;
using Xunit;

namespace ValteMex.Common.Tests
{
    public class PlatformTests
    {
        [Fact]
        public void PerformanceCounterSettingsAreReadFromTheRegistry()
        {
            // The keys are written and the handle is closed before IsDisabled runs, so the wrapper
            // reads values that are already stored.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\ValteMex\Orion\PerformanceCounters"))
            {
                key.SetValue("ValteMexTests", "True");
                key.SetValue("ValteMexTestsBad", "maybe");
            }

            // "True" parses as disabled; "maybe" does not parse, so the default false passed in
            // comes back; a missing value with no default gives null.
            Assert.True(PerformanceCounters.IsDisabled("ValteMexTests", false));
            Assert.False(PerformanceCounters.IsDisabled("ValteMexTestsBad", false));
            Assert.Null(PerformanceCounters.IsDisabled("ValteMexTestsMissing"));
        }

        [Fact]
        public void RegistryHelperOpensTheSoftwareKeyOfTheProcessView()
        {
            // A 64-bit process must create the key under Wow6432Node for it to appear in the
            // 32-bit view; the outer using only closes the created handle.
            using (Registry.LocalMachine.CreateSubKey(IntPtr.Size == 8 ? @"Software\Wow6432Node\ValteMexTests" : @"Software\ValteMexTests"))
            using (RegistryKey key = RegistryHelper.LocalMachineSoftware32)
            {
                Assert.NotNull(key);
                // Names are lowered before the search because registry key names compare
                // case-insensitively.
                Assert.Contains("valtemextests", Array.ConvertAll(key.GetSubKeyNames(), name => name.ToLowerInvariant()));
            }
        }

        [Fact]
        public void RegistryHelperExRefusesNonWindowsPlatforms()
        {
            Assert.Throws<NotSupportedException>(() => RegistryHelperEx.GetValue(@"HKEY_LOCAL_MACHINE\Software", "x", null, RegistryHelperEx.Options.KeyBoth));
        }

        [Fact]
        public void EventLoggingWritesToTheValteMexLog()
        {
            string store = Path.Combine(Path.GetTempPath(), "valtemex-eventlog-" + Guid.NewGuid().ToString("N"));
            // Points the event log at a store in a fresh temp folder; the finally clears the
            // variable so later tests use the default log again.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + store);
            try
            {
                EventLogging.EventSource = "ValteMexTests";
                EventLogging.WriteEntry("scheduler started", EventLogEntryType.Warning, 42);

                using (EventLog log = new EventLog("ValteMex.Net"))
                {
                    // The newest entry is the last one in the collection.
                    EventLogEntry entry = log.Entries[log.Entries.Count - 1];
                    Assert.Equal("scheduler started", entry.Message);
                    Assert.Equal(EventLogEntryType.Warning, entry.EntryType);
                    Assert.Equal("ValteMexTests", entry.Source);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }
        }

        [Fact]
        public void PerformanceCountersCountInTheirCategory()
        {
            CounterCreationDataCollection definitions = new CounterCreationDataCollection
            {
                new CounterCreationData("Queries", string.Empty, PerformanceCounterType.NumberOfItems64)
            };
            using (PerformanceCounters counters = new PerformanceCounters("ValteMex: Tests", definitions))
            {
                Assert.True(counters.Initialize(TimeSpan.FromSeconds(10)));

                counters.Increment("Queries");
                counters.IncrementBy("Queries", 4);

                // One Increment plus IncrementBy 4 on a fresh counter gives 1 + 4 = 5.
                Assert.Equal(5, counters.GetValue("Queries"));
            }
        }
    }
}
