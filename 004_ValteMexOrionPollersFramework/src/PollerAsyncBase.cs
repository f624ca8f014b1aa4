/*
 * Base for pollers whose work is asynchronous, which also serves the synchronous IPoller contract
 * by blocking on the async call. Derived classes supply the description, the async poll and the
 * result factory. Cancellation is a flag that derived poll code can read.
 */
using ValteMex.Logging;
using ValteMex.Orion.Core.SharedCredentials;
using System.Threading.Tasks;
namespace ValteMex.Orion.Pollers.Framework
{
    public abstract class PollerAsyncBase : IPollerAsync, IPoller
    {
        protected static readonly Log log = new Log();

        /// <summary>
        /// Volatile, so a Cancel issued on one thread is seen by a poll running on another thread
        /// without a lock.
        /// </summary>
        private volatile bool cancelPending;

        public bool CancelPending
        {
            get
            {
                return this.cancelPending;
            }
            private set
            {
                this.cancelPending = value;
            }
        }

        public abstract PollerDescription Description { get; }

        public abstract Task<PollerResultBase> DoPollAsync(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, Credential credentials);

        /// <summary>
        /// Blocking form of DoPollAsync for callers of IPoller.
        /// </summary>
        public PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, Credential credentials)
        {
            // GetResult rethrows the task's own exception instead of wrapping it in an
            // AggregateException.
            return this.DoPollAsync(globalSettings, nodeSettings, pollerSettings, credentials).GetAwaiter().GetResult();
        }

        public virtual void Cancel()
        {
            this.CancelPending = true;
        }

        public PollerResultBase CreateDefaultResultInstance()
        {
            return this.CreateResultInstance();
        }

        protected abstract PollerResultBase CreateResultInstance();
    }
}
