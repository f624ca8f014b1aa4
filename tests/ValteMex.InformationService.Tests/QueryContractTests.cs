/*
 * Checks that PropertyBag, Property, QueryOptions and InfoServiceFaultContract survive a
 * DataContractSerializer round trip, and how PropertyBag enforces its fixed capacity and index
 * range. RoundTrip writes a value to a memory stream, rewinds it and reads it back, so each
 * assertion sees a newly deserialized object.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Xunit;

namespace ValteMex.InformationService.Tests
{
    public class QueryContractTests
    {
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // Without rewinding, ReadObject would start reading at the end of what WriteObject
                // just wrote.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void ContractTypesTravelOverTheWire()
        {
            var bag = new PropertyBag(2);
            bag.Add(new Property("NodeID", 7));
            bag.Add(new Property("Caption", DBNull.Value));

            var readBag = RoundTrip(bag);
            Assert.Equal(2, readBag.Count);
            // Lookup by name is expected to ignore case ("nodeid" finds "NodeID") and to return
            // null rather than throw for an absent name.
            Assert.Equal(7, readBag["nodeid"].Value);
            Assert.Equal(DBNull.Value, readBag["Caption"].Value);
            Assert.Null(readBag["Missing"]);
            // capacity is no data member: a bag read from the wire takes no more properties
            Assert.Throws<ArgumentException>(() => readBag.Add(new Property("Extra", 1)));

            Assert.Equal(QueryOutputFormat.Xml, RoundTrip(new QueryOptions(QueryOutputFormat.Xml)).OutputFormat);

            var fault = new InfoServiceFaultContract();
            fault.SetFaultDetails(new InvalidOperationException("bad query", new Exception("inner")));
            Assert.Equal("bad query", RoundTrip(fault).Message);
        }

        [Fact]
        public void BagRejectsAddsBeyondCapacityAndSetsOnlyExistingEntries()
        {
            // Capacity must be positive: zero is rejected at construction.
            Assert.Throws<ArgumentOutOfRangeException>(() => new PropertyBag(0));

            var bag = new PropertyBag(1);
            bag.Add(new Property("A", 1));
            // Adding past capacity throws ArgumentException, while setting an index past the
            // filled slots throws ArgumentOutOfRangeException: with capacity 1 and one property
            // added, index 1 is out of range.
            Assert.Throws<ArgumentException>(() => bag.Add(new Property("B", 2)));
            Assert.Throws<ArgumentNullException>(() => bag.Add(null));
            Assert.Throws<ArgumentOutOfRangeException>(() => bag[1] = new Property("B", 2));

            // Setting an existing index replaces that entry, so the case-insensitive lookup of "c"
            // finds the new property.
            bag[0] = new Property("C", 3);
            Assert.Equal(3, bag["c"].Value);
        }
    }
}
