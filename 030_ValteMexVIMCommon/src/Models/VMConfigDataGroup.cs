/*
 * Turns a series of configuration samples for one virtual machine into per-attribute timelines
 * that answer "what was the value at time t". The constructor walks the samples once and, for each
 * of seven attributes (host, resource pool, configured memory, storage size, NIC count, virtual
 * disk count, processor count), keeps a sample only where the value differs from the previous kept
 * one. Each resulting list goes into a sorted change-point set, and the public getters query those
 * sets; two ratio methods compare a past value with the latest one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.VIM.Common.Models
{
    public class VMConfigDataGroup
    {
        /// <summary>
        /// Sorted list of (time, value) change points. A lookup returns the value of the last
        /// change point at or before the requested time.
        /// </summary>
        private class OrderedDataTimeValueSet<TValue>
        {
            /// <summary>
            /// Item is built only through the explicit conversion from a Tuple, since its
            /// constructor is private; the reverse conversion lets ToList hand out tuples.
            /// </summary>
            public class Item
            {
                public readonly DateTime DateTime;
                public readonly TValue Value;

                private Item(DateTime dateTime, TValue value)
                {
                    DateTime = dateTime;
                    Value = value;
                }

                public static explicit operator Item(Tuple<DateTime, TValue> item)
                {
                    return new Item(item.Item1, item.Item2);
                }

                public static explicit operator Tuple<DateTime, TValue>(Item item)
                {
                    return new Tuple<DateTime, TValue>(item.DateTime, item.Value);
                }
            }

            /// <summary>
            /// Sorted ascending by time once in the constructor and never changed afterward, which
            /// the walks in GetValue rely on.
            /// </summary>
            private readonly List<Item> _valueSet;
            /// <summary>
            /// Index returned by the previous GetValue call, starting at 0; lookups at nearby times
            /// walk only a few steps from here.
            /// </summary>
            private int _lastIndex;

            public int Count
            {
                get { return _valueSet != null ? _valueSet.Count : 0; }
            }

            public OrderedDataTimeValueSet(IEnumerable<Tuple<DateTime, TValue>> values)
            {
                // OrderBy is a stable sort, so entries with equal times keep their input order.
                _valueSet = values
                    .OrderBy(i => i.Item1)
                    .ToList()
                    .ConvertAll(i => (Item)i);

            }

            /// <summary>
            /// Returns the entry with the largest time that is less than or equal to dateTime.
            /// A time later than every entry returns the last entry. A time earlier than every
            /// entry returns the first entry. Example: entries 10:00=A and 12:00=B give A for
            /// 11:00, A for 09:00 and B for 13:00.
            /// </summary>
            public TValue GetValue(DateTime dateTime)
            {
                if (_valueSet.Count == 0)
                    return default(TValue);

                // The walk ends at the same entry from any starting index, so the cache changes
                // the cost of a lookup but not its result.
                int index = _lastIndex;

                // The target is before the cached entry, so the walk goes back until an entry at
                // or before the target is reached.
                if (dateTime < _valueSet[index].DateTime)
                {
                    while ((index > 0) && (dateTime < _valueSet[index].DateTime))
                    {
                        --index;
                    }
                }
                else
                {
                    // The walk goes forward while the next entry is still at or before the target.
                    while ((index < _valueSet.Count - 1) && (dateTime >= _valueSet[index + 1].DateTime))
                    {
                        ++index;
                    }
                }

                // The cache is updated on every lookup.
                _lastIndex = index;
                return _valueSet[index].Value;
            }

            public TValue GetLatestValue()
            {
                if (_valueSet.Count == 0)
                    return default(TValue);

                // Last by time, since the list is sorted, so this is the value at the newest
                // change point.
                return _valueSet.Last().Value;
            }

            public List<TValue> GetRecentValues(DateTime dateTime)
            {
                if (_valueSet.Count == 0)
                    return new List<TValue>();

                // Both bounds are strict and the upper cutoff is DateTime.UtcNow. Example: entries
                // 10:00=A, 12:00=B, 14:00=C with now 13:00 and dateTime 10:00 give [B]; A is
                // dropped because it is not after 10:00, and C because it is not before now.
                return _valueSet.Where(v => v.DateTime > dateTime && v.DateTime < DateTime.UtcNow).OrderBy(v => v.DateTime).Select(v => v.Value).ToList();
            }

            public List<Tuple<DateTime, TValue>> ToList()
            {
                // Builds a new list of tuples on each call, so changes to it do not touch the set.
                return _valueSet.Select(v => (Tuple<DateTime, TValue>)v).ToList();
            }
        }

        public VMConfigDataGroup(IEnumerable<VMConfigData> configDataSet)
        {
            // Null input throws ArgumentNullException and an empty sequence throws
            // ArgumentException, so every instance has at least one change point per attribute.
            if (configDataSet == null)
            {
                throw new ArgumentNullException("configDataSet");
            }
            
            List<VMConfigData> data = configDataSet.ToList();
            if (data.Count == 0)
            {
                throw new ArgumentException("ConfigDataSet is empty!");
            }

            // The ID comes from the first sample only; later samples are not checked against it.
            VirtualMachineID = data[0].ID.VirtualMachineID;

            List<Tuple<DateTime, int?>> hostIds = new List<Tuple<DateTime, int?>>();
            List<Tuple<DateTime, int?>> resourcePoolIds = new List<Tuple<DateTime, int?>>();
            List<Tuple<DateTime, long?>> memoryConfigureds = new List<Tuple<DateTime, long?>>();
            List<Tuple<DateTime, long?>> totalStorageSizes = new List<Tuple<DateTime, long?>>();
            List<Tuple<DateTime, int?>> nicCounts = new List<Tuple<DateTime, int?>>();
            List<Tuple<DateTime, int?>> vDisksCount = new List<Tuple<DateTime, int?>>();
            List<Tuple<DateTime, int?>> processorCount = new List<Tuple<DateTime, int?>>();

            // Change points are found in input order, before any sorting. Example: samples at
            // 10:00, 11:00 and 12:00 with HostID 1, 1, 2 give hostIds [(10:00,1),(12:00,2)], so
            // GetHostID(11:30) returns 1.
            foreach (VMConfigData index in data)
            {
                // Lifted != on nullables treats two nulls as equal and null against a value as
                // different, so a change to or from null is kept as a change point.
                if (hostIds.Count == 0 || hostIds.Last().Item2 != index.HostID)
                {
                    hostIds.Add(new Tuple<DateTime, int?>(index.ID.SampleTime, index.HostID));
                }

                if (resourcePoolIds.Count == 0 || resourcePoolIds.Last().Item2 != index.ResourcePoolID)
                {
                    resourcePoolIds.Add(new Tuple<DateTime, int?>(index.ID.SampleTime, index.ResourcePoolID));
                }

                if (memoryConfigureds.Count == 0 || memoryConfigureds.Last().Item2 != index.MemoryConfigured)
                {
                    memoryConfigureds.Add(new Tuple<DateTime, long?>(index.ID.SampleTime, index.MemoryConfigured));
                }

                if (totalStorageSizes.Count == 0 || totalStorageSizes.Last().Item2 != index.TotalStorageSize)
                {
                    totalStorageSizes.Add(new Tuple<DateTime, long?>(index.ID.SampleTime, index.TotalStorageSize));
                }

                if (nicCounts.Count == 0 || nicCounts.Last().Item2 != index.NicCount)
                {
                    nicCounts.Add(new Tuple<DateTime, int?>(index.ID.SampleTime, index.NicCount));
                }

                if (vDisksCount.Count == 0 || vDisksCount.Last().Item2 != index.VDisksCount)
                {
                    vDisksCount.Add(new Tuple<DateTime, int?>(index.ID.SampleTime, index.VDisksCount));
                }

                if (processorCount.Count == 0 || processorCount.Last().Item2 != index.ProcessorCount)
                {
                    processorCount.Add(new Tuple<DateTime, int?>(index.ID.SampleTime, index.ProcessorCount));
                }
            }

            _hostIds = new OrderedDataTimeValueSet<int?>(hostIds);
            _resourcePoolIds = new OrderedDataTimeValueSet<int?>(resourcePoolIds);
            _memoryConfigured = new OrderedDataTimeValueSet<long?>(memoryConfigureds);
            _totalStorageSize = new OrderedDataTimeValueSet<long?>(totalStorageSizes);
            _nicCount = new OrderedDataTimeValueSet<int?>(nicCounts);
            _vDisksCount = new OrderedDataTimeValueSet<int?>(vDisksCount);
            _processorsCount = new OrderedDataTimeValueSet<int?>(processorCount);
        }

        public int VirtualMachineID { get; private set; }

        /// <summary>
        /// Returns the host change points sorted by time, as a fresh list on each call.
        /// </summary>
        public List<Tuple<DateTime, int?>> HostIDs
        {
            get { return _hostIds.ToList(); }
        }

        public int? GetHostID(DateTime dateTime) { return _hostIds.GetValue(dateTime); }
        public int? GetResourcePoolID(DateTime dateTime) { return _resourcePoolIds.GetValue(dateTime); }

        public long? GetMemoryConfigured(DateTime dateTime) { return _memoryConfigured.GetValue(dateTime); }
        /// <summary>
        /// Value at dateTime divided by the latest value. Example: 4096 at 10:00 and 8192 at 12:00
        /// give 0.5 for 11:00 and 1.0 for 13:00. With one change point or none, or with either
        /// value null, it returns 1.0.
        /// </summary>
        public float GetOldCurrentMemoryConfiguredRatio(DateTime dateTime)
        {
            if (_memoryConfigured.Count <= 1)
                return 1.0f;

            long? latest = _memoryConfigured.GetLatestValue();
            long? value = _memoryConfigured.GetValue(dateTime);

            if (latest.HasValue && value.HasValue)
                return (float)value.Value / latest.Value;
            else
                return 1.0f;
        }
        public List<long?> GetRecentMemoryConfigured(DateTime dateTime) { return _memoryConfigured.GetRecentValues(dateTime); }

        public long? GetTotalStorageSize(DateTime dateTime) { return _totalStorageSize.GetValue(dateTime); }

        public int? GetNicCount(DateTime dateTime) { return _nicCount.GetValue(dateTime); }

        public int? GetVDisksCount(DateTime dateTime) { return _vDisksCount.GetValue(dateTime); }

        public int? GetProcessorsCount(DateTime dateTime) { return _processorsCount.GetValue(dateTime); }
        /// <summary>
        /// Same calculation for processors: counts 2 then 4 give 0.5 before the change, and a null
        /// count on either side gives 1.0.
        /// </summary>
        public float GetOldCurrentProcessorsCountRatio(DateTime dateTime)
        {
            if (_processorsCount.Count <= 1)
                return 1.0f;

            int? latest = _processorsCount.GetLatestValue();
            int? value = _processorsCount.GetValue(dateTime);

            if (latest.HasValue && value.HasValue)
                return (float)value.Value / latest.Value;
            else
                return 1.0f;
        }

        /// <summary>
        /// Set once in the constructor; the getters share them, so each GetValue call also moves
        /// that set's cached index.
        /// </summary>
        private readonly OrderedDataTimeValueSet<int?> _hostIds;
        private readonly OrderedDataTimeValueSet<int?> _resourcePoolIds;
        private readonly OrderedDataTimeValueSet<long?> _memoryConfigured;
        private readonly OrderedDataTimeValueSet<long?> _totalStorageSize;
        private readonly OrderedDataTimeValueSet<int?> _nicCount;
        private readonly OrderedDataTimeValueSet<int?> _vDisksCount;
        private readonly OrderedDataTimeValueSet<int?> _processorsCount;
    }
}
