/*
 * Maps indication enum values to dotted type names and fills an indication's property bag with the
 * standard fields it lacks. The sequence counter is static to the process, so all indications
 * share one numbering.
 */
using System;
using System.Threading;
using ValteMex.InformationService.Contract2;

namespace ValteMex.Orion.Core.Common.Indications
{
    public static class IndicationHelper
    {
        /// <summary>
        /// Incremented atomically with Interlocked, so concurrent callers each get a distinct
        /// number; the first number handed out is 1.
        /// </summary>
        private static long _sequenceNumber;

        public static string GetIndicationType(IndicationType indicationType)
        {
            switch (indicationType)
            {
                case IndicationType.System_InstanceCreated:
                    return "System.InstanceCreated";
                case IndicationType.System_InstanceModified:
                    return "System.InstanceModified";
                case IndicationType.System_InstanceDeleted:
                    return "System.InstanceDeleted";
                default:
                    // Other values swap each underscore for a dot, e.g.
                    // CustomPoller_DiscoveryImportVIM gives "CustomPoller.DiscoveryImportVIM".
                    return indicationType.ToString().Replace('_', '.');
            }
        }

        public static PropertyBag GetIndicationProperties()
        {
            return FixIndicationProperties(new PropertyBag());
        }

        /// <summary>
        /// Adds the identity, time and sequence properties that an indication carries when the bag lacks them.
        /// </summary>
        public static PropertyBag FixIndicationProperties(PropertyBag properties)
        {
            // Keys already present keep their values, so a caller can preset any of the four; only
            // the missing ones are filled.
            if (!properties.ContainsKey(IndicationConstants.IndicationId))
                properties[IndicationConstants.IndicationId] = Guid.NewGuid();
            if (!properties.ContainsKey(IndicationConstants.IndicationTime))
                properties[IndicationConstants.IndicationTime] = DateTime.UtcNow;
            if (!properties.ContainsKey(IndicationConstants.SequenceNumber))
                properties[IndicationConstants.SequenceNumber] = Interlocked.Increment(ref _sequenceNumber);
            if (!properties.ContainsKey(IndicationConstants.AccountId))
                properties[IndicationConstants.AccountId] = "SYSTEM";
            return properties;
        }
    }
}
