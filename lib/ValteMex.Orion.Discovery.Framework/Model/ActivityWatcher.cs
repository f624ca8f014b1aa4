/*
 * Keeps, under a lock, a per-IP count of running activities and reports each change through a
 * callback. Example: two AddActivity calls for one IP give it a count of 2 and a busy count of 1;
 * the first RemoveActivity leaves 1, the second removes the IP and reports 0 busy.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Discovery.Framework.Model
{
    /// <summary>
    /// Counts the activities running on each endpoint; after every change it tells the process the
    /// endpoint concerned and how many endpoints are busy.
    /// </summary>
    public class ActivityWatcher : IActivityWatcher
    {
        /// <summary>
        /// Only IPs with at least one running activity are kept, so Count is the number of busy
        /// endpoints.
        /// </summary>
        private readonly Dictionary<string, int> running = new Dictionary<string, int>();
        private readonly Action<string, int> activityChanged;

        public ActivityWatcher(Action<string, int> activityChanged)
        {
            if (activityChanged == null)
                throw new ArgumentNullException("activityChanged");

            this.activityChanged = activityChanged;
        }

        public void AddActivity(string ip, string activityType)
        {
            int busy;
            lock (running)
            {
                int count;
                running.TryGetValue(ip, out count);
                running[ip] = count + 1;
                busy = running.Count;
            }
            // Called outside the lock so a slow subscriber does not hold up other threads; reports
            // from different threads may therefore arrive out of order.
            activityChanged(ip, busy);
        }

        public void RemoveActivity(string ip, string activityType)
        {
            int busy;
            lock (running)
            {
                int count;
                // An IP never added is simply absent; the change is still reported.
                if (running.TryGetValue(ip, out count) && count > 1)
                    running[ip] = count - 1;
                else
                    running.Remove(ip);
                busy = running.Count;
            }
            activityChanged(ip, busy);
        }
    }
}
