/*
 * Supplies problem and status messages from the resource table and builds two composite messages
 * from them. Each property reads its resource inside a LocaleThreadState.EnsurePrimaryLocale
 * scope, and reads it again on every access, with no caching. GetChildProblemMessage picks a
 * format string by platform and inserts the caller's text. GetDataCenterProblemMessage maps a
 * managed status to one of two messages or to null.
 */
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.VIM.Strings;

namespace ValteMex.VIM.Common
{
    public static class ProblemMessages
    {
        public static string BadCredentials
        {
            get
            { 
                // The using block keeps the primary-locale scope open while the resource is read.
                // The return value is evaluated before Dispose runs, so the lookup happens under
                // that locale. The scope then ends on the way out, also when the lookup throws.
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_15;
                }
            }
        }

        public static string NeedCredentials
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_16;
                }
            }
        }

        public static string UnknownStatus
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_17;
                }
            }
        }

        public static string PollingDisabled
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_18;
                }
            }
        }

        public static string NodeUnmanaged
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_19;
                }
            }
        }

        public static string PollingJobFailed
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_20;
                }
            }
        }

        public static string InvalidJobResult
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_21;
                }
            }
        }

        public static string OrionNodeNotFound
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_22;
                }
            }
        }


        public static string VCenterIsNotInPollingState
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_23;
                }
            }
        }

        public static string ESXIsNotInPollingState
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_24;
                }
            }
        }

        /// <summary>
        /// This property and the next two return format strings, not finished text;
        /// GetChildProblemMessage passes each to string.Format with a single argument, so referring
        /// to any index above 0 makes the call throw FormatException.
        /// </summary>
        public static string VMwareChildMessageFormat
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_TM0_25;
                }
            }
        }

        public static string HyperVChildMessageFormat
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_LB0_1;
                }
            }
        }

        public static string CommonChildMessageFormat
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_LB0_2;
                }
            }
        }

        public static string PollingJobFinishedWithState
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {

                    return Resources.VIMLIBCODE_LB0_10;
                }
            }
        }

        public static string DataCenterChildProblemStatus
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_LV0_2;
                }
            }
        }

        public static string DataCenterChildUnknownStatus
        {
            get
            {
                using (LocaleThreadState.EnsurePrimaryLocale())
                {
                    return Resources.VIMLIBCODE_LVO_1;
                }
            }
        }

        /// <summary>
        /// The format is looked up under the primary locale, but that scope has already ended when
        /// string.Format runs. Vmware and HyperV get their own formats; any other value, including
        /// undefined enum values, uses the common format. Example: HyperV with "timeout" formats
        /// HyperVChildMessageFormat with "timeout".
        /// </summary>
        public static string GetChildProblemMessage(string additionalMessage, VirtualizationPlatform platform)
        {
            switch (platform)
            {
                case VirtualizationPlatform.Vmware:
                    return string.Format(VMwareChildMessageFormat, additionalMessage);
                case VirtualizationPlatform.HyperV:
                    return string.Format(HyperVChildMessageFormat, additionalMessage);
                default:
                    return string.Format(CommonChildMessageFormat, additionalMessage);
            }
        }

        /// <summary>
        /// Up yields null, meaning no message; Unknown yields the unknown-status text; every other
        /// status, including values not named in the enum, yields the problem-status text.
        /// </summary>
        public static string GetDataCenterProblemMessage(VimManagedStatus dataCenterStatus)
        {
            if (dataCenterStatus == VimManagedStatus.Up)
                return null;

            if (dataCenterStatus == VimManagedStatus.Unknown)
                return DataCenterChildUnknownStatus;

            return DataCenterChildProblemStatus;
        }
    }
}
