using ValteMex.Logging;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using System;
using System.Linq;

namespace ValteMex.Orion.Discovery.Contract
{
    /// <summary>
    /// The base for all discovery activity classes.
    /// </summary>
    public abstract class Activity
    {
        /// <summary>
        /// One logger shared by every activity type, since the field is static.
        /// </summary>
        private static readonly Log log = new Log();

        /// <summary>
        /// Shared instance whose Execute does nothing. Invoke on it still checks its arguments,
        /// sets StartTime and registers with the activity watcher.
        /// </summary>
        public static Activity NoOp = new NoOpActivity();

        private class NoOpActivity : Activity
        {
            protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
            {

            }
        }

        /// <summary>
        /// Invoke calls this only when the activity does not implement IActivityConditional.
        /// Exceptions thrown here are logged by Invoke and not rethrown.
        /// </summary>
        protected abstract void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint);

        /// <summary>
        /// Optional indication that the activity has been started. If not supported, <see cref="StartTime"/> will hold the <see cref="DateTime.MinValue"/> value.
        /// </summary>
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Time that the activity was executing
        /// </summary>
        public TimeSpan ExecutionTime { get { return DateTime.Now - this.StartTime; } }

        /// <summary>
        /// Raised by activity to inform caller about its status to understand that activity is running.
        /// </summary>
        public event EventHandler OnActivityProgress;

        /// <summary>
        /// Raises the progress event to inform subscribed components about running activity.
        /// </summary>
        /// <param name="progressAction">
        /// The action that gets called to update discovery progress indication. 
        /// For example: x => x.ICMPPacketsReceived+=1
        /// </param>
        protected void RaiseActivityProgress(Action<OrionDiscoveryJobProgressInfo> progressAction)
        {
            // With no subscriber nothing is raised, so progressAction is never handed on.
            if (this.OnActivityProgress != null)
                this.OnActivityProgress(this, new PhaseProgressEventArgs(progressAction));
        }

        /// <summary>
        /// Unified external invocator of discovery activity.
        /// </summary>
        /// <param name="activityContext">The actvity context <see cref="ActivityContext"/>.</param>
        /// <param name="endpoint">The discovered endpoint <see cref="DiscoveredEndpoint"/>.</param>
        public virtual void Invoke(ActivityContext activityContext, DiscoveredEndpoint endpoint)
        {
            if (activityContext == null)
                throw new ArgumentNullException("activityContext");

            if (endpoint == null)
                throw new ArgumentNullException("endpoint");

            // Set before execution, so ExecutionTime and GetBasicResult called during Execute
            // measure from this call.
            StartTime = DateTime.Now;

            // Read once, before any watcher registration. EndpointID throws
            // InvalidOperationException when the endpoint has neither an IP address nor a
            // hostname. The same ID is used for removal even if Execute changes the address.
            string endpointID = endpoint.EndpointID;

            string activityType = this.GetType().Name;

            // Matches the short runtime type name only, so any class named "Sequence" in any
            // namespace is left out of the watcher.
            bool ignoreActivity = activityType == "Sequence";

            if (!ignoreActivity)
                activityContext.ActivityWatcher.AddActivity(endpointID, activityType);

            try
            {

                // Conditional activities run through ExecuteSafe, and Execute is not called for
                // them here.
                IActivityConditional iActivity = this as IActivityConditional;

                if (iActivity != null)
                    iActivity.ExecuteSafe(activityContext, endpoint);
                else
                    Execute(activityContext, endpoint);
            }
            catch (Exception ex)
            {
                // The exception is swallowed so that the watcher entry below is still removed and
                // the caller keeps going. The failure shows only in the log.
                log.Error(string.Format("Unhandled exception occured when running activity {0} on endpoint {1}", this.GetType().FullName, endpoint.ToText()), ex);
            }

            if (!ignoreActivity)
                activityContext.ActivityWatcher.RemoveActivity(endpointID, activityType);
        }

        /// <summary>
        /// Returns new instane of <see cref="ActivityResultBase"/> having mandatory fields with default values. This method should be used when creating new activity result in activity class.
        /// </summary>
        protected ActivityResultBase GetBasicResult()
        {
            return GetBasicResult(DiscoveryOutcome.Success);
        }

        /// <summary>
        /// Returns new instane of <see cref="ActivityResultBase"/> having mandatory fields with given values. This method should be used when creating new activity result in activity class.
        /// </summary>
        protected ActivityResultBase GetBasicResult(DiscoveryOutcome status)
        {
            return GetBasicResult(status, null);
        }

        /// <summary>
        /// Returns new instane of <see cref="ActivityResultBase"/> having mandatory fields with given values. This method should be used when creating new activity result in activity class.
        /// </summary>
        protected ActivityResultBase GetBasicResult(DiscoveryOutcome status, string message)
        {
            // ExecutionTime is read at call time, so a result built part way through Execute
            // reports the time elapsed so far.
            return new ActivityResultBase() {ActivityType = GetType(), Outcome = status, Message = message, ExecutionTime = ExecutionTime };
        }

        /// <summary>
        /// Used by activities which works with "virtual" endpoint that was created by burst requests. If such endpoint
        /// gets some response it has to be recognized as live ICMP endpoint.
        /// </summary>
        protected void RecognizeLiveEndpoint(DiscoveredEndpointSafe probedEndpoint)
        {
            if (probedEndpoint == null)
                throw new ArgumentNullException("probedEndpoint");

            // Only an endpoint with no recorded protocols counts as a newly live node. Once a
            // protocol is recorded, further calls raise no progress.
            if (!probedEndpoint.GetProtocols().Any())
                this.RaiseActivityProgress(x =>
                    {
                        x.ICMPPacketsReceived += 1;
                        x.IncreaseDiscoveredObjectsCount("Nodes", 1);
                    }
                    );
        }
    }

}
