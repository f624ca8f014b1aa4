/*
 * Exposes the explicitly numbered members of a private enum as public integer properties, so
 * callers get the numbers without access to the enum itself.
 */
#region

using ValteMex.Logging;

#endregion

namespace ValteMex.VIM.Common
{
    public class VirtualizationEventTypes
    {
        /// <summary>
        /// Types of Virtualization events.
        /// </summary>
        private enum VirtualizationEventType
        {
            /// <summary>
            /// Each value is fixed explicitly, so reordering or adding members does not change any
            /// number already handed out.
            /// </summary>
            VirtualizationServiceStarted = 700,
            VirtualizationServiceStopped = 701,
            VirtualizationLicensing = 702,
            CloudGeneralPollingErrorEvent = 703,
            CloudInstancePollingErrorEvent = 704,
            CloudVolumePollingErrorEvent = 705,
            CloudInstanceDiscoveredEvent = 706
        }

        public static int ServiceStoppedEventType
        {
            // Each property casts a single member. For example, this one returns 701 and
            // ServiceStartedEventType returns 700.
            get { return (int)VirtualizationEventType.VirtualizationServiceStopped; }
        }

        public static int ServiceStartedEventType
        {
            get { return (int)VirtualizationEventType.VirtualizationServiceStarted; }
        }

        public static int LicensingEventType
        {
            get { return (int) VirtualizationEventType.VirtualizationLicensing; }
        }

        public static int GeneralPollingErrorEventType
        {
            get { return (int)VirtualizationEventType.CloudGeneralPollingErrorEvent; }
        }

        public static int InstancePollingErrorEventType
        {
            get { return (int)VirtualizationEventType.CloudInstancePollingErrorEvent; }
        }

        /// <summary>
        /// This property and InstanceDiscoveredEvent lack the EventType suffix the others use, but
        /// they return their values in the same way, here 705.
        /// </summary>
        public static int VolumePollingError
        {
            get { return (int)VirtualizationEventType.CloudVolumePollingErrorEvent; }
        }

        public static int InstanceDiscoveredEvent
        {
            get { return (int)VirtualizationEventType.CloudInstanceDiscoveredEvent; }
        }
    }
}
