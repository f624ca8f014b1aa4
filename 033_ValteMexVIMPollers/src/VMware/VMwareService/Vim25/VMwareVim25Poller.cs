/*
 * Polls a vSphere endpoint over a Vim25 connection and turns the returned managed objects into
 * VMwareObject records. Poll first resolves each class's performance queries against the server's
 * counter catalog, writing ID and Unit onto the query objects. It then fetches the requested
 * properties of all matching objects and queries counters per entity in chunks bounded by
 * ChunkSize metric IDs. Each counter's last poll window of samples is reduced to value, min, max
 * and average, and the counters are attached to objects by their reference value. ReadProperties
 * runs the property part alone, and every object it returns has an empty counter list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ValteMex.Logging;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.VMWareAPI;
using ValteMex.VIM.Pollers.VMware.Results;
using ValteMex.VIM.Pollers.VMware.Settings;
using ValteMex.VIM.VMware.Util.VMwareEntities;
using ValteMex.VIM.VMware.Util.VMwareService;

using Vim25Api;

namespace ValteMex.VIM.Pollers.VMware.VMwareService.Vim25
{
    /// <summary>
    /// Both public entry points build the property filter and validate the returned contents the
    /// same way; only Poll adds performance counters, service identity and the managed-entity
    /// settings to its result.
    /// </summary>
    public class VMwareVim25Poller : VMwareVimPollerBase
    {
        /// <summary>Number of PerfQuerySpec that can be put into one query.</summary>
        protected static readonly int ChunkSize = ConfigSettingHelper.GetInt("VMwarePerformanceCounter.ChunkSize", 64);

        private static readonly Log Log = new Log();

        /// <summary>
        /// The address goes to the base class, and Poll's log messages read it back through
        /// Address.
        /// </summary>
        public VMwareVim25Poller(string address) : base(address)
        {
        }

        /// <summary>
        /// The whole retrieval and conversion happens eagerly inside this call. The returned
        /// delegate only hands back the finished list, and it returns the same list instance every
        /// time it is invoked.
        /// </summary>
        public Func<IEnumerable<VMwareObject>> ReadProperties(VMwareVim25Connection connection, VMwareJobPropertyDescription propertyDescription)
        {
            var util = new VmwareVim25ServiceUtil(connection);
            // One type/property filter is built per class query, so the server returns only the
            // listed properties for those classes.
            var properties = propertyDescription.Queries.Select(q => MakeTypeInfo(q.ClassName, q.Properties)).ToArray();
            var objectContents = util.GetContentsRecursively(null, null, properties, includeMors: true);

            var vmwareObjects = new List<VMwareObject>();
            if (objectContents != null)
            {
                foreach (var content in objectContents)
                {
                    // Each of these checks drops only the current object and moves on. An object
                    // without a reference, type or value could not be keyed or classified later.
                    if (content == null)
                    {
                        Log.Warn("A 'content' value in 'objectContents' array is null.");
                        continue;
                    }
                    if (content.obj == null)
                    {
                        Log.Warn("A 'content.obj' value in 'objectContents' array is null.");
                        continue;
                    }
                    if (content.obj.type == null)
                    {
                        Log.Warn("A 'content.obj.type' value in 'objectContents' array is null.");
                        continue;
                    }
                    if (content.obj.Value == null)
                    {
                        Log.Warn("A 'content.obj.Value' value in 'objectContents' array is null.");
                        continue;
                    }
                    if (content.propSet == null)
                    {
                        Log.WarnFormat("A 'content.propSet' value in 'objectContents' array is null for content.obj = '{0}' ({1}).", content.obj.Value, content.obj.type);
                        continue;
                    }
                    var propertyValues = new List<VMwarePropertyValue>();
                    // Entries without a name are dropped, while entries with a null value are kept
                    // as they are.
                    foreach (var propSet in content.propSet)
                    {
                        if (propSet.name == null)
                        {
                            Log.WarnFormat("A 'content.propSet.name' value in 'objectContents' array is null for content.obj = '{0}' ({1}).", content.obj.Value, content.obj.type);
                            continue;
                        }
                        propertyValues.Add(new VMwarePropertyValue() { Property = propSet.name, Value = propSet.val });
                    }

                    // no performance counters are collected here, so an empty list is used
                    var pcVals = new List<VMwarePerformanceCounterValue>();

                    var vmwareObject = new VMwareObject()
                    {
                        ClassName = content.obj.type,
                        Value = content.obj.Value,
                        Properties = propertyValues,
                        PerformanceCounterValues = pcVals
                    };

                    vmwareObjects.Add(vmwareObject);
                }
            }
            else
            {
                Log.Warn("Result 'objectContents' is null.");
            }

            return () => vmwareObjects;

        }

        /// <summary>
        /// Poll never lets a counter failure abort the poll. If counter retrieval throws anywhere,
        /// the objects are still returned with their properties and empty counter lists.
        /// </summary>
        public VMwarePollerResult Poll(
            VMwarePollerSettings settings,
            VMwareJobPropertyDescription propertyDescription,
            VMwareVim25Connection connection)
        {
            // GetInitializedPerformanceQueries fills in ID and Unit on the query objects held by
            // propertyDescription. It must run before GetPerformanceCounterValues, which reads
            // those fields to build metric IDs and to scale percent units.
            var util = new VmwareVim25ServiceUtil(connection);

            // propMapping = { <MOR type> : [<query list> ] }
            var propMapping = GetInitializedPerformanceQueries(propertyDescription.Queries, util);
            Log.DebugFormat("VMware Job Polling node {0} got performance queries at {1}",Address,DateTime.Now);
            // The property filter is built exactly as ReadProperties builds it, so both entry
            // points see the same object set.
            var properties = propertyDescription.Queries.Select(q => MakeTypeInfo(q.ClassName, q.Properties)).ToArray();
            var objectContents = util.GetContentsRecursively(null, null, properties, includeMors: true);
            Log.DebugFormat("VMware Job Polling node {0} got contents at {1}", Address, DateTime.Now);


            var performanceValues = new Dictionary<string, List<VMwarePerformanceCounterValue>>();
            try
            {
                // The 300 is the poll window in seconds: it divides the refresh rate to size
                // maxSample and is subtracted from the last timestamp to pick samples. Managed
                // entities are passed only when the setting is on; null disables filtering.
                performanceValues = GetPerformanceCounterValues(objectContents.Select(o => o.obj), propMapping, util, 300, settings.UseManagedEntities ? settings.ManagedEntities : null);
                Log.DebugFormat("VMware Job Polling node {0} got performance counters values at {1}", Address, DateTime.Now);
            }
            catch (Exception ex)
            {
                // Resetting to an empty dictionary means every object below falls into the
                // empty-list branch, and no stale partial result survives.
                performanceValues = new Dictionary<string, List<VMwarePerformanceCounterValue>>();
                Log.Error(string.Format("VMware Job Polling node {0} - can't get performance counters. All values set to zero.", Address), ex);
            }


            var vmwareObjects = new List<VMwareObject>();
            if (objectContents != null)
            {
                foreach (var content in objectContents)
                {
                    if (content == null)
                    {
                        Log.Warn("A 'content' value in 'objectContents' array is null.");
                        continue;
                    }
                    if (content.obj == null)
                    {
                        Log.Warn("A 'content.obj' value in 'objectContents' array is null.");
                        continue;
                    }
                    if (content.obj.type == null)
                    {
                        Log.Warn("A 'content.obj.type' value in 'objectContents' array is null.");
                        continue;
                    }
                    if (content.obj.Value == null)
                    {
                        Log.Warn("A 'content.obj.Value' value in 'objectContents' array is null.");
                        continue;
                    }
                    if (content.propSet == null)
                    {
                        Log.WarnFormat("A 'content.propSet' value in 'objectContents' array is null for content.obj = '{0}' ({1}).", content.obj.Value, content.obj.type);
                        continue;
                    }

                    var propertyValues = new List<VMwarePropertyValue>();
                    foreach (var propSet in content.propSet)
                    {
                        if (propSet.name == null)
                        {
                            Log.WarnFormat("A 'content.propSet.name' value in 'objectContents' array is null for content.obj = '{0}' ({1}).", content.obj.Value, content.obj.type);
                            continue;
                        }
                        propertyValues.Add(new VMwarePropertyValue() { Property = propSet.name, Value = propSet.val });
                    }

                    List<VMwarePerformanceCounterValue> pcVals;
                    // Counter results are keyed by the reference's Value string. An object with no
                    // metrics, for example a type without performance queries, gets a fresh empty
                    // list.
                    if (performanceValues != null && performanceValues.ContainsKey(content.obj.Value))
                    {
                        pcVals = performanceValues[content.obj.Value];
                    }
                    else
                    {
                        pcVals = new List<VMwarePerformanceCounterValue>();
                    }


                    var vmwareObject = new VMwareObject()
                    {
                        ClassName = content.obj.type,
                        Value = content.obj.Value,
                        Properties = propertyValues,
                        PerformanceCounterValues = pcVals
                    };

                    vmwareObjects.Add(vmwareObject);
                }
            }
            else
            {
                Log.Warn("Result 'objectContents' is null.");
            }


            // When the filter is in use, the managed-entity list is copied into a new list, so
            // later changes to the settings do not alter this buffer. RetrieveTime is stamped in
            // UTC.
            var buffer = new VMwareJobBuffer
            {
                RetrieveTime = DateTime.UtcNow,
                ManagedEntities = settings.UseManagedEntities ? new List<string>(settings.ManagedEntities) : null,
                UseManagedEntities = settings.UseManagedEntities,
                Objects = vmwareObjects
            };

            // The about block of the service content supplies the name, build and version reported
            // with the result.
            var aboutInfo = util.Connection.ServiceContent.about;

            var serviceInstanceInfo = new VMwServiceInstanceInfo
            {
                Name = aboutInfo.name,
                Build = aboutInfo.build,
                Version = aboutInfo.version
            };

            Log.DebugFormat("ServiceInstanceInfo: {0}", serviceInstanceInfo);
            Log.DebugFormat("Generating VMwareJobResults started at {0}",DateTime.Now);
            VMwarePollerResult result = new VMwarePollerResult(settings, buffer, serviceInstanceInfo);
            Log.DebugFormat("Generating VMwareJobResults finished at {0}", DateTime.Now);

            return result;
        }

        #region Private helpers
        /// <summary>
        /// Packs specs greedily, in order, while their summed metric ID counts stay within count.
        /// Example with count 64 and specs of 30, 30 and 10 IDs: 30+30=60 fits, but 60+10=70 does
        /// not, so [30,30] is yielded and a new chunk starts with 10. An oversized spec always ends
        /// up alone in its chunk. The method is a lazy iterator, and the caller materializes it
        /// with ToList.
        /// </summary>
        private IEnumerable<IEnumerable<PerfQuerySpec>> ChunkifyPerfQueries(IEnumerable<PerfQuerySpec> queries, int count)
        {
            int cnt = 0;
            var partition = new List<PerfQuerySpec>();
            foreach (var item in queries)
            {
                if (cnt + item.metricId.Length <= count)
                {
                    cnt += item.metricId.Length;
                    partition.Add(item);
                    continue;
                }

                // An empty partition here means the spec alone exceeds the budget. It is yielded
                // as its own chunk, and the partition stays empty for the next spec.
                if (!partition.Any())
                {
                    Log.ErrorFormat("VMwarePerformanceCounter.ChunkSize is set to {0}, but there is a query (of entity {1}) with {2} metrics ids", count, item.entity.Value, item.metricId.Length);
                    yield return new PerfQuerySpec[] { item };
                    continue;
                }

                // When a spec doesn't fit, the current chunk is closed and that spec opens the
                // next one, with cnt reset to its ID count.
                yield return partition;
                partition = new List<PerfQuerySpec> { item };
                cnt = item.metricId.Length;
            }

            // the last one chunk
            if (partition.Count > 0)
            {
                yield return partition;
            }
        }

        /// <summary>
        /// Builds one PerfQuerySpec per eligible entity, queries them chunk by chunk, and folds
        /// each returned series into counter values. Results are keyed by the entity reference's
        /// Value. An entity whose chunk failed, or which returned nothing, has no entry.
        /// </summary>
        private Dictionary<string, List<VMwarePerformanceCounterValue>> GetPerformanceCounterValues(IEnumerable<ManagedObjectReference> objects, Dictionary<string, List<VMwarePerformanceQuery>> queries, VmwareVim25ServiceUtil util, int pollInterval, List<string> managedEntities)
        {
            var result = new Dictionary<string, List<VMwarePerformanceCounterValue>>();

            // The input is materialized once, so the emptiness check and the loop below don't
            // enumerate the source twice.
            var objectReferences = objects as ManagedObjectReference[] ?? objects.ToArray();

            if (!objectReferences.Any())
            {
                return result;
            }

            var perfManager = util.Connection.PerfManager;

            // The first enabled historical interval serves as the fallback when an entity's
            // provider summary gives no usable refresh rate.
            int? samplingInterval = GetDefaultSamplingInterval(util, perfManager);


            var perfQuerySpecs = new List<PerfQuerySpec>();
            var samplingIntervalByMor = new Dictionary<string, int>();

            // Only entities whose type has a performance query list produce specs.
            foreach (var entity in objectReferences.Where(obj => queries.ContainsKey(obj.type)))
            {
                // 'managedEntities' is null => use everything
                // 'managedEntities' is not null => only specified hosts and virtual machines
                if (managedEntities != null)
                {
                    // The filter applies only to hosts and virtual machines. Entities of every
                    // other type are queried even when a managed-entity list is given.
                    if ((entity.type == "HostSystem" || entity.type == "VirtualMachine") && !managedEntities.Contains(entity.Value))
                    {
                        continue;
                    }
                }

                // The provider summary is requested once per type, for the first entity of that
                // type, and its rate is reused for the rest. If neither the refresh rate nor the
                // default is available, the entity is skipped and nothing is cached, so the next
                // entity of that type asks again.
                if (!samplingIntervalByMor.ContainsKey(entity.type))
                {
                    var psum = util.Connection.Service.QueryPerfProviderSummary(perfManager, entity);
                    if (psum.currentSupported && psum.refreshRate > 0)
                    {
                        samplingIntervalByMor[entity.type] = psum.refreshRate;
                    }
                    else if (samplingInterval.HasValue)
                    {
                        samplingIntervalByMor[entity.type] = samplingInterval.Value;
                    }
                    else
                    {
                        // This should not happen, but if there is a case when we cannot get the 
                        // sampling interval via PerfManager API, we will not be able to do PerfQuerySpecs properly => skip them 
                        continue;
                    }
                }

                // The window needs this many samples, rounded up. Example: a 300 s poll with a 20
                // s refresh rate gives 15 samples. A 7200 s interval gives ceil(0.04), which is 1.
                int maxSample = (int)Math.Ceiling((double)pollInterval / samplingIntervalByMor[entity.type]);

                perfQuerySpecs.Add(new PerfQuerySpec
                {
                    entity = entity,
                    maxSample = maxSample,
                    maxSampleSpecified = true,
                    intervalId = samplingIntervalByMor[entity.type],
                    intervalIdSpecified = true,
                    metricId = queries[entity.type].Select(q => new PerfMetricId()
                    {
                        counterId = q.ID,
                        instance = q.AllInstances ? "*" : ""
                    }).ToArray()
                });
            }

            // No eligible entity means no QueryPerf call at all; the result is an empty
            // dictionary.
            if (perfQuerySpecs.Count == 0)
            {
                Log.Debug("No QuerySpecs.");
                return result;
            }

            // chunkify querySpecs
            var perfQuerySpecsChunkified = ChunkifyPerfQueries(perfQuerySpecs, ChunkSize).ToList();
            // Metrics from every successful chunk are gathered here before any of them are
            // processed.
            var entityMetrics = new List<PerfEntityMetricBase>();

            Log.VerboseFormat("{0} QuerySpecs items processed in {1} chunks (chunkSize={2}).", perfQuerySpecs.Count(), perfQuerySpecsChunkified.Count(), ChunkSize);

            // The counter starts at 1 so the log reads chunk 1 of N.
            int processedChunks = 1;
            foreach (var specsChunk in perfQuerySpecsChunkified)
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // A failing chunk is logged and skipped. The remaining chunks are still queried,
                // and only the entities in the failed chunk go without values.
                try
                {
                    // QueryPerf should be called for each chunk separately
                    var chunkItems = specsChunk.ToArray();
                    var chunkedPerfEntityMetrics = util.Connection.Service.QueryPerf(perfManager, chunkItems);

                    entityMetrics.AddRange(chunkedPerfEntityMetrics);
                }
                catch (Exception e)
                {
                    Log.Error("Unable to query performance metrics.", e);
                }

                stopwatch.Stop();
                Log.VerboseFormat("Querying chunk {0} of {1}, time elapsed: {2}", processedChunks, perfQuerySpecsChunkified.Count(), stopwatch.Elapsed);
                processedChunks++;
            }

            Log.VerboseFormat("Processing {0} metrics.", entityMetrics.Count());

            foreach (var entityMetricBase in entityMetrics)
            {
                // An entry is created for each returned entity, even if none of its series match a
                // query, so such entities get an empty list.
                if (!result.ContainsKey(entityMetricBase.entity.Value))
                {
                    result[entityMetricBase.entity.Value] = new List<VMwarePerformanceCounterValue>();
                }

                foreach (var query in queries[entityMetricBase.entity.type])
                {
                    // This is a direct cast, so any other metric subtype throws here. Poll's catch
                    // then replaces all counter results with an empty dictionary.
                    var entityMetric = (PerfEntityMetric)entityMetricBase;

                    // With AllInstances the instance is "*", so one series comes back per
                    // instance. Each one becomes its own counter value carrying that InstanceName.
                    foreach (var value in entityMetric.value.Where(v => v.id.counterId == query.ID).Select(v => (PerfMetricIntSeries)v))
                    {
                        if (value == null || value.value.Length == 0)
                        {
                            continue;
                        }

                        // get last data
                        var start = entityMetric.sampleInfo[entityMetric.sampleInfo.Length - 1].timestamp.AddSeconds(-pollInterval);
                        // The window starts pollInterval seconds before the last sample's
                        // timestamp, and only samples strictly after that start are counted.
                        // Example: 20 s samples with the last at 600 s give a start of 300 s, so
                        // samples at 320 to 600 s count. That is 15, and the last 15 values are
                        // taken.
                        int take = entityMetric.sampleInfo.Count(s => s.timestamp > start);
                        var data = new List<long>(value.value.Skip(value.value.Length - take));

                        // Negative samples are left out of every aggregate below. An all-negative
                        // window is skipped because Average and a seedless Aggregate throw on an
                        // empty sequence.
                        if (data.Count(v => v >= 0) == 0)
                        {
                            Log.WarnFormat("Invalid performance data for entity {0} of type {1} recieved. All values are less than zero. Query: {2}", entityMetricBase.entity.Value, entityMetricBase.entity.type, query);
                            continue;
                        }

                        // Aggregate without a seed starts from the first element. That makes
                        // latest return the last value and summation return the total. The zero
                        // reducer returns 0 for two or more values but the single value itself for
                        // one. Average is handled separately, and rollups not listed in the switch
                        // keep the zero reducer.
                        Func<double, double, double> valueAggregator = (min, current) => current < min ? current : min;
                        Func<double, double, double> maxAggregator = (max, current) => current > max ? current : max;
                        Func<double, double, double> avgAggregator = (sum, item) => 0;

                        switch (query.RollupType)
                        {
                            case PerfSummaryType.latest:
                                avgAggregator = (previous, current) => current;
                                break;
                            case PerfSummaryType.minimum:
                                avgAggregator = valueAggregator;
                                break;
                            case PerfSummaryType.maximum:
                                avgAggregator = maxAggregator;
                                break;
                            case PerfSummaryType.summation:
                                avgAggregator = (sum, item) => sum + item;
                                break;
                            case PerfSummaryType.none:
                                avgAggregator = (sum, item) => 0;
                                break;
                        }

                        // Only Value depends on the rollup; Min, Max and Avg are always computed
                        // over the non-negative samples. Example: data [10, -1, 30, 20] with
                        // summation gives Value 60, Min 10, Max 30 and Avg 20.
                        var counterValue = new VMwarePerformanceCounterValue()
                        {
                            CounterName = query.Name,
                            InstanceName = value.id.instance,
                            Value = query.RollupType == PerfSummaryType.average ? data.Where(v => v >= 0).Select(v => Convert.ToDouble(v)).Average() : data.Where(v => v >= 0).Select(v => Convert.ToDouble(v)).Aggregate(avgAggregator),
                            Min = data.Where(v => v >= 0).Select(v => Convert.ToDouble(v)).Aggregate(valueAggregator),
                            Max = data.Where(v => v >= 0).Select(v => Convert.ToDouble(v)).Aggregate(maxAggregator),
                            Avg = data.Where(v => v >= 0).Select(v => Convert.ToDouble(v)).Average()
                        };

                        // Counters whose unit key is percent are scaled down by 100 in all four
                        // fields, so a raw 2550 becomes 25.5.
                        if (query.Unit.Equals("percent", StringComparison.OrdinalIgnoreCase))
                        {
                            counterValue.Value /= 100;
                            counterValue.Min /= 100;
                            counterValue.Max /= 100;
                            counterValue.Avg /= 100;
                        }

                        result[entityMetricBase.entity.Value].Add(counterValue);
                    }
                }
            }
            Log.VerboseFormat("Processing metrics finished");

            return result;
        }

        /// <summary>
        /// Reads the server's counter catalog and matches each requested query by group key, name
        /// key and rollup type, using the first match. Unmatched queries are dropped. Matched ones
        /// get their ID and Unit written in place, and these mutated objects are what the rest of
        /// the poll reads. A class whose queries all go unmatched still maps to an empty list. A
        /// repeated class name replaces the earlier entry.
        /// </summary>
        private static Dictionary<string, List<VMwarePerformanceQuery>> GetInitializedPerformanceQueries(List<VMwareClassQuery> classQueries, VmwareVim25ServiceUtil util)
        {
            // The call asks for the single perfCounter property of the performance manager. The
            // first property of the first returned object is taken as the full counter array.
            var perCounters = (PerfCounterInfo[])util.GetObjectProperties(null, util.Connection.PerfManager, new[] { "perfCounter" })[0].propSet[0].val;

            var propMapping = new Dictionary<string, List<VMwarePerformanceQuery>>();
            foreach (var classQuery in classQueries.Where(q => q.PerformanceQueries.Count > 0))
            {
                propMapping[classQuery.ClassName] = new List<VMwarePerformanceQuery>();
                foreach (var perfQuery in classQuery.PerformanceQueries)
                {
                    var pc = perCounters.FirstOrDefault(i => i.groupInfo.key == perfQuery.GroupKey && i.nameInfo.key == perfQuery.NameKey && i.rollupType == perfQuery.RollupType);
                    if (pc == null)
                    {
                        continue;
                    }
                    perfQuery.ID = pc.key;
                    perfQuery.Unit = pc.unitInfo.key;

                    propMapping[classQuery.ClassName].Add(perfQuery);
                }
            }

            return propMapping;
        }

        /// <summary>
        /// Returns the sampling period of the first enabled historical interval, in the order the
        /// server lists them. It returns null when the property isn't an interval array or no
        /// interval is enabled.
        /// </summary>
        private static int? GetDefaultSamplingInterval(VmwareVim25ServiceUtil util, ManagedObjectReference perfManager)
        {
            var intervals = util.GetDynamicProperty(perfManager, "historicalInterval") as PerfInterval[];
            if (intervals != null)
            {
                foreach (var interval in intervals)
                {
                    if (interval.enabled)
                    {
                        return interval.samplingPeriod;
                    }
                }
            }

            Log.DebugFormat("Can't get any sampling interval from VMware PerformanceManager.");
            return null;
        }
        #endregion
    }
}
