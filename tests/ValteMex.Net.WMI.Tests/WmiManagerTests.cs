/*
 * Runs WQL queries through WmiManager against this host and reads the rows back from the
 * IDataReader it returns, using ReadValue and ReadNullableValue for typed fields. Queries come
 * from WmiQueryBuilder, as a select list with And or Or conditions, or are written directly as a
 * RelatedObjectQuery. Each expected row set depends on the host data the tests run against.
 * Request aims at the local host address, while FailingRequest is used for cases that must fail to
 * connect. The failure cases cover a malformed namespace, an unknown namespace and a host that
 * does not answer, each expected to surface as its own exception type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Management;
using ValteMex.Net.WMI;
using Xunit;

namespace ValteMex.Net.WMI.Tests
{
    /// <summary>
    /// Queries 127.0.0.1 through WmiManager; the System.Management stand-in answers from wmi-host.xml beside the tests.
    /// </summary>
    public class WmiManagerTests
    {
        private static WmiRequest Request(ObjectQuery query)
        {
            return new WmiRequest { TargetComputer = WmiRequest.LocalHostAddress, ObjectQuery = query };
        }

        /// <summary>
        /// This host by name: after a failed connection, WmiConnectionBuilder looks up the server of a target given
        /// by address, which would ask a DNS server.
        /// </summary>
        private static WmiRequest FailingRequest(ObjectQuery query)
        {
            return new WmiRequest { TargetComputer = "localhost", ObjectQuery = query };
        }

        /// <summary>
        /// Runs the query, reads one field as a string from every row in order and disposes the
        /// reader before returning, so callers compare whole row sequences in the order the rows
        /// were read.
        /// </summary>
        private static List<string> Rows(ObjectQuery query, string field)
        {
            List<string> rows = new List<string>();
            using (IDataReader reader = new WmiManager().Query(Request(query)))
            {
                while (reader.Read())
                {
                    rows.Add(reader.ReadValue<string>(field));
                }
            }
            return rows;
        }

        [Fact]
        public void Query_OperatingSystem_ReadsTypedValues()
        {
            SelectQuery query = WmiQueryBuilder.GetSelectQuery("Win32_OperatingSystem", "Caption", "LastBootUpTime", "TotalVisibleMemorySize");

            using (IDataReader reader = new WmiManager().Query(Request(query)))
            {
                Assert.True(reader.Read());
                // FieldCount and ordinals follow the order of the names given to GetSelectQuery,
                // and GetOrdinal is expected to match a name written in a different case.
                Assert.Equal(3, reader.FieldCount);
                Assert.Equal("LastBootUpTime", reader.GetName(1));
                Assert.Equal(2, reader.GetOrdinal("totalvisiblememorysize"));
                Assert.Equal("Microsoft Windows Server 2019 Standard", reader.ReadValue<string>("Caption"));
                // ReadValue<DateTime> is expected to return a UTC DateTime, not the raw WMI value.
                Assert.Equal(new DateTime(2024, 3, 1, 7, 30, 0, DateTimeKind.Utc), reader.ReadValue<DateTime>("LastBootUpTime"));
                Assert.Equal(8388148UL, reader.ReadValue<ulong>("TotalVisibleMemorySize"));
                // Win32_OperatingSystem yields a single row, so a second Read returns false.
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void Query_Conditions_SelectTheMatchingRows()
        {
            SelectQuery cpus = WmiQueryBuilder.GetSelectQuery("Win32_PerfFormattedData_PerfOS_Processor", "Name", "PercentProcessorTime");
            // A condition given as raw WQL text goes into the query as written; here it excludes
            // the total instance and leaves the two per-processor rows.
            WmiQueryBuilder.AddCondition(cpus, "NOT NAME LIKE \"%Total%\"");
            Assert.Equal(new[] { "0", "1" }, Rows(cpus, "Name"));

            SelectQuery disks = WmiQueryBuilder.GetSelectQuery("Win32_LogicalDisk", "DeviceID");
            // Both values under one And condition are tested against VolumeName. The second value
            // holds double quotes and a backslash, which must be quoted correctly for its disk to
            // be found.
            WmiQueryBuilder.AddCondition(disks, "VolumeName", WmiQueryBuilder.WQLConditionType.And, "system", "Data \"2024\" \\ archive");
            // A numeric value is accepted as well, and the two And conditions together leave C:
            // and E:.
            WmiQueryBuilder.AddCondition(disks, "DriveType", WmiQueryBuilder.WQLConditionType.And, 3u);
            Assert.Equal(new[] { "C:", "E:" }, Rows(disks, "DeviceID"));

            // An Or condition added to the already-built query widens it, so D: joins the earlier
            // rows even though it did not meet the And conditions.
            WmiQueryBuilder.AddCondition(disks, "DeviceID", WmiQueryBuilder.WQLConditionType.Or, "D:");
            Assert.Equal(new[] { "C:", "D:", "E:" }, Rows(disks, "DeviceID"));
        }

        [Fact]
        public void Query_AndWithSeveralValues_KeepsTheEarlierCondition()
        {
            SelectQuery disks = WmiQueryBuilder.GetSelectQuery("Win32_LogicalDisk", "DeviceID");
            WmiQueryBuilder.AddCondition(disks, "DriveType", WmiQueryBuilder.WQLConditionType.And, 3u);
            // The two DeviceID values act as one group, so the earlier DriveType condition still
            // applies. Only E: is expected back, not D:.
            WmiQueryBuilder.AddCondition(disks, "DeviceID", WmiQueryBuilder.WQLConditionType.And, "E:", "D:");
            Assert.Equal(new[] { "E:" }, Rows(disks, "DeviceID"));
        }

        [Fact]
        public void Query_Associators_FollowTheAssociationClass()
        {
            // A RelatedObjectQuery goes through the same Query path as a select, returning the
            // partition objects linked to drive C: through the named association class.
            RelatedObjectQuery query = new RelatedObjectQuery("Associators Of {Win32_LogicalDisk.DeviceID='C:'} WHERE AssocClass=Win32_LogicalDiskToPartition");

            Assert.Equal(new[] { "Disk #0, Partition #1" }, Rows(query, "DeviceID"));
        }

        [Fact]
        public void ReadValue_MissingNullOrMistypedFields()
        {
            using (IDataReader reader = new WmiManager().Query(Request(WmiQueryBuilder.GetSelectQuery("Win32_OperatingSystem"))))
            {
                Assert.True(reader.Read());
                // The field holds an unsigned value, so asking for long is expected to throw
                // WmiInvalidFieldException rather than convert, and a field that does not exist
                // throws the same type.
                Assert.Throws<WmiInvalidFieldException>(() => reader.ReadValue<long>("TotalVisibleMemorySize"));
                Assert.Throws<WmiInvalidFieldException>(() => reader.ReadValue<string>("NoSuchField"));
                // The overload that takes a fallback returns the fallback instead of throwing on
                // the type mismatch.
                Assert.Equal(-1L, reader.ReadValue("TotalVisibleMemorySize", -1L));
                // ReadNullableValue gives null for a field with no value on the row and the typed
                // value when one is present.
                Assert.Null(reader.ReadNullableValue<string>("Description"));
                Assert.Equal(112u, reader.ReadNullableValue<uint>("NumberOfProcesses"));
            }
        }

        [Fact]
        public void Query_BadNamespace_IsRefused()
        {
            SelectQuery query = WmiQueryBuilder.GetSelectQuery("Win32_OperatingSystem");

            WmiRequest invalid = Request(query);
            // A namespace written with forward slashes is expected to be rejected as invalid, not
            // tried against the host.
            invalid.RootNamespace = "root/cimv2";
            Assert.Throws<WmiInvalidNamespaceException>(() => new WmiManager().Query(invalid));

            WmiRequest unknown = FailingRequest(query);
            unknown.RootNamespace = @"root\nosuch";
            // A well-formed but unknown namespace passes validation and fails at connection, and
            // the exception carries the WMI error number of the failed call.
            WmiConnectionException exception = Assert.Throws<WmiConnectionException>(() => new WmiManager().Query(unknown));
            Assert.Equal(0x8004100Eu, exception.ErrorNumber);
        }

        [Fact]
        public void Query_HostNotAnswering_ThrowsHostNotResponding()
        {
            WmiRequest request = FailingRequest(WmiQueryBuilder.GetSelectQuery("Win32_OperatingSystem"));
            // A single retry keeps the test short, and pointing WMI_HOST_FILE at a file that does
            // not exist makes the host appear not to answer.
            request.Retries = 1;
            Environment.SetEnvironmentVariable("WMI_HOST_FILE", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "no-such-host.xml"));
            try
            {
                Assert.Throws<WmiHostNotRespondingException>(() => new WmiManager().Query(request));
            }
            finally
            {
                // Clearing the variable in finally leaves the process environment, which every
                // test shares, as it was.
                Environment.SetEnvironmentVariable("WMI_HOST_FILE", null);
            }
        }
    }
}
