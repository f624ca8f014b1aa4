using System;
using System.Collections.Generic;
using ValteMex.Logging;


#pragma warning disable 1591
namespace ValteMex.JobEngine
{
    /// <summary>
    /// This class is to execute delayed operation on items that is added to the list with the AddItemForProcessing function.
    /// The provided processor function is executed with the provided retry frequency of if it throws an exception. After
    /// the processor function is executed without a problem the item is removed from the list.
    /// </summary>
    /// <typeparam name="T">Type of the items the executor will be working with.</typeparam>
    /// <exception cref="ArgumentNullException">If name is null.</exception>
    /// <exception cref="ArgumentNullException">If log is null.</exception>
    /// <exception cref="ArgumentNullException">If processor is null.</exception>
    internal class DelayedOperationExecutor<T>
    {
        /// <summary>
        /// Items are first tried 5 seconds after the timer starts and then every 30 seconds until
        /// the list is empty.
        /// </summary>
        public DelayedOperationExecutor(string name, Log log, Action<T> processor, Func<T, string> itemToString)
            : this(name, log, processor, itemToString, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(30))
        {
            
        }

        /// <summary>
        /// All four references are required; the two delays go straight to the timer, so they must
        /// be valid System.Threading.Timer due time and period values.
        /// </summary>
        internal DelayedOperationExecutor(string name, Log log, Action<T> processor, Func<T, string> itemToString, TimeSpan initialDelay, TimeSpan retryFrequency)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (log == null)
                throw new ArgumentNullException("log");

            if (processor == null)
                throw new ArgumentNullException("processor");

            if (itemToString == null)
                throw new ArgumentNullException("itemToString");
            
            this.processor = processor;
            this.log = log;
            this.name = name;
            this.itemToString = itemToString;
            this.initialDelay = initialDelay;
            this.retryFrequency = retryFrequency;
        }

        /// <summary>
        /// Guards the item list and the timer reference together, so an add cannot be lost while a
        /// callback is deciding to drop the timer.
        /// </summary>
        private readonly object syncRoot = new object();

        private readonly Action<T> processor;
        private readonly Log log;
        private readonly string name;
        private readonly List<T> itemsList = new List<T>();
        private readonly Func<T, string> itemToString;
        private readonly TimeSpan initialDelay;
        private readonly TimeSpan retryFrequency;
       
        private System.Threading.Timer processingTimer = null;

        /// <summary>
        /// Adds an item for processing.
        /// </summary>
        /// <param name="item">Item to be automatically processed.</param>
        public void AddItemForProcessing(T item)
        {
            // The timer is created lazily by the first add after the list has emptied; later adds
            // only join the list and wait for the next tick.
            lock (syncRoot)
            {
                itemsList.Add(item);

                if (processingTimer == null)
                {
                    processingTimer = new System.Threading.Timer(this.ProcessCallback, null, initialDelay, retryFrequency);
                }
            }
        }

        /// <summary>
        /// Runs under the lock for the whole pass, so a slow processor blocks AddItemForProcessing,
        /// and any tick that fires meanwhile waits and then runs again.
        /// </summary>
        private void ProcessCallback(object state)
        {
            lock (syncRoot)
            {
                var toRemove = new List<T>();

                // Process the items in the list
                itemsList.ForEach(delegate(T item)
                {
                    // A throwing item stays in the list and is retried on the next tick, with no
                    // retry limit.
                    try
                    {
                        // Invoke the processing function
                        processor.Invoke(item);

                        // After completion mark the item as processed
                        toRemove.Add(item);
                    }
                    catch (Exception ex)
                    {
                        // Exception happened during processing, log and continue
                        try
                        {
                            // Formatting the item can itself throw, so a fallback message without
                            // the name is logged instead.
                            log.WarnFormat("Error during delayed processing of item '{0}' in '{1}'. {2}", itemToString.Invoke(item), name, ex);
                        }
                        catch (Exception)
                        {
                            // Unable to get the string name of the problematic item
                            log.WarnFormat("Error during delayed processing of item '<unable_to_get_name>' in '{0}'. {1}", name, ex);
                        }
                    }
                });

                // Removal happens after the pass because List.ForEach may not see the list changed
                // while it runs. Remove drops the first equal entry, so duplicate items are
                // removed one per success.
                toRemove.ForEach(n => itemsList.Remove(n));

                // With the list empty the timer is disposed; the next add creates a fresh one with
                // the initial delay.
                if (itemsList.Count == 0 && processingTimer != null)
                {
                    // The timer is no longer needed
                    processingTimer.Dispose();
                    processingTimer = null;
                }
            }
        }
    }
}
#pragma warning restore 1591
