/*
 * Registers and opens Windows performance counters, logging failures instead of throwing them.
 * EnsurePerformanceCountersRegistered checks that a category holds every defined counter; if any
 * is missing, it deletes the whole category and recreates it as single- or multi-instance.
 * GetPerformanceCounter opens one writable counter and probes RawValue so a missing category shows
 * up at once, returning null on any failure. CreatePerformanceCounters and
 * CreateInstancePerformanceCounters fill an array in definition order and zero each counter. Both
 * stop at the first failure and leave the remaining slots null. Registration has to come first,
 * since a counter in an absent category comes back null.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;

namespace ValteMex.JobEngine.Diagnostics
{
    static class PerformanceCounters
    {
        private static readonly Logging.Log log = new Logging.Log();

        /// <summary>
        /// Opens a global counter with no instance; the empty instance name makes the overload
        /// below leave InstanceName and InstanceLifetime unset.
        /// </summary>
        internal static PerformanceCounter GetPerformanceCounter(string category, string counterName)
        {
            return GetPerformanceCounter(category, counterName, string.Empty,
                PerformanceCounterInstanceLifetime.Global);
        }

        internal static PerformanceCounter GetPerformanceCounter(
            string category, string counterName, string instanceName,
            PerformanceCounterInstanceLifetime instanceLifetime)
        {
            // Declared outside the try so the outer catch can still reach a counter that was
            // constructed before the failure.
            PerformanceCounter perfCounter = null;
            try
            {
                perfCounter = new PerformanceCounter();
                perfCounter.CategoryName = category;
                perfCounter.CounterName = counterName;
                // Writable so callers can set RawValue, as the Create methods below do.
                perfCounter.ReadOnly = false;
                if (instanceName != string.Empty)
                {
                    perfCounter.InstanceName = instanceName;
                    perfCounter.InstanceLifetime = instanceLifetime;
                }

                try
                {
                    // Reading RawValue binds the counter to its category and counter name, so a
                    // missing category fails here rather than at first use; the value read is
                    // discarded.
                    long value = perfCounter.RawValue;
                    return perfCounter;
                }
                catch (InvalidOperationException e) // Category doesn't exist
                {
                    log.Warn("Accessing raw value of counter failed", e);
                    // Nulling before the rethrow means the outer catch skips RemoveInstance for
                    // this failure; it logs again and the method returns null.
                    perfCounter = null;
                    throw;
                }
            }
            catch (Exception e)
            { 
                log.Warn("Error creating counter", e );
                // Removal is tried only for a counter that exists and was already made writable. A
                // failure in RemoveInstance is logged and swallowed, so the method still returns
                // null.
                if (perfCounter != null && !perfCounter.ReadOnly)
                {
                    try
                    {
                        perfCounter.RemoveInstance();
                    }
                    catch ( Exception eRemove ) { 
                        log.Warn("RemoveInstance failed",eRemove);
                    }
                }
                perfCounter = null;
            }

            // Only reachable through the outer catch, so the value returned here is always null.
            return perfCounter;
        }

        /// <summary>
        /// Opens one process-lifetime counter per definition under the given instance name, keeping
        /// the order of counterDefs.
        /// </summary>
        internal static PerformanceCounter[] CreateInstancePerformanceCounters(string category,
            PerformanceCounterDef[] counterDefs, string instanceName)
        {
            PerformanceCounter[] performanceCounters = new PerformanceCounter[counterDefs.Length];
            for (int i = 0; i < counterDefs.Length; i++)
            {
                PerformanceCounter counter = GetPerformanceCounter(
                     category, counterDefs[i].Name, instanceName, PerformanceCounterInstanceLifetime.Process);
                // The loop stops at the first counter that can't be opened. For three definitions
                // where the second fails, the result is [counter, null, null], so callers must
                // check each slot.
                if (counter == null)
                {
                    break;
                }

                try
                {
                    // A counter is stored only if zeroing it succeeds; a failed write also ends
                    // the loop and leaves later slots null.
                    counter.RawValue = 0;
                    performanceCounters[i] = counter;
                }
                catch (Exception e)
                {
                    log.Warn("Setting performance counter raw value failed", e);
                    break;
                }
            }

            return performanceCounters;
        }

        /// <summary>
        /// Same as the instance variant, but opens global counters with no instance name.
        /// </summary>
        internal static PerformanceCounter[] CreatePerformanceCounters(string category, 
            PerformanceCounterDef[] counterDefs)
        {
            PerformanceCounter[] performanceCounters = new PerformanceCounter[counterDefs.Length];
            for (int i = 0; i < counterDefs.Length; i++ )
            {
                PerformanceCounter counter =
                    GetPerformanceCounter(category, counterDefs[i].Name);
                if (counter == null)
                {
                    break;
                }

                try
                {
                    counter.RawValue = 0;
                    performanceCounters[i] = counter;
                }
                catch (Exception e)
                {
                    log.Warn("Setting performance counter raw value failed", e);
                    break;
                }
            }

            return performanceCounters;
        }

        internal static void EnsurePerformanceCountersRegistered(string categoryName,
         PerformanceCounterDef[] perfCounterDefs)
        {
            EnsurePerformanceCountersRegistered(categoryName, perfCounterDefs, false);
        }

        internal static void EnsurePerformanceCountersRegistered(string categoryName,
         PerformanceCounterDef[] perfCounterDefs, bool instanceBased)
        {
            try
            {
                bool needToCreate = false;
                // An existing category that lacks any defined counter is treated as stale.
                // CounterExists throwing InvalidOperationException, for a category gone since the
                // Exists check, is treated the same way.
                if (PerformanceCounterCategory.Exists(categoryName))
                {
                    foreach (PerformanceCounterDef counterDef in perfCounterDefs)
                    {
                        try
                        {
                            if (!PerformanceCounterCategory.CounterExists(counterDef.Name, categoryName))
                            {
                                needToCreate = true;
                                break;
                            }
                        }
                        catch (InvalidOperationException) // Category doesn't exist
                        {
                            needToCreate = true;
                            break;
                        }
                    }

                    if (needToCreate)
                    {
                        // Counters can't be added to an existing category, so a stale one is
                        // deleted and rebuilt from all definitions below.
                        PerformanceCounterCategory.Delete(categoryName);
                    }
                }
                else
                {
                    needToCreate = true;
                }

                if (!needToCreate)
                {
                    return;
                }

                log.Debug("Registering performance counters");

                // With an empty definition list, an absent category stays absent; an existing one
                // is never flagged for recreation in that case.
                if (perfCounterDefs.Length > 0)
                {
                    CounterCreationDataCollection counterCollection =
                        new CounterCreationDataCollection();

                    foreach (PerformanceCounterDef perfCounterDef in perfCounterDefs)
                    {
                        CounterCreationData counterCreationData = new CounterCreationData(perfCounterDef.Name,
                            perfCounterDef.Help, perfCounterDef.Type);
                        counterCollection.Add(counterCreationData);
                    }

                    // The category help text is empty. instanceBased selects MultiInstance, which
                    // named instances such as those opened by CreateInstancePerformanceCounters
                    // require.
                    PerformanceCounterCategory.Create(categoryName, string.Empty,
                        instanceBased ? PerformanceCounterCategoryType.MultiInstance :
                        PerformanceCounterCategoryType.SingleInstance, counterCollection);
                }
            }
            catch ( Exception e )
            {
                // Every registration failure is logged and swallowed; counters that end up missing
                // then come back null from GetPerformanceCounter.
                log.WarnFormat(
                    "Failed to ensure performance counters are registered. Performance counter may not be available. Error Message: \"{0}\"",
                    e.Message );
            }
        }
 
    }//class PerformanceCounters
}
