/*
 * Maps numeric object status codes to localized display text from the core string resources. Codes
 * without a case fall back to the Unknown text.
 */
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Common
{
    public static class OrionObjectStatusHelper
    {
        /// <summary>
        /// The localized name of an object status value; values with no name read as Unknown.
        /// </summary>
        public static string GetLocalizedStatusText(int status)
        {
            // Gaps in the numbering, such as 6, 13, 14, 18, 20 to 23 and 27, fall to the default
            // and so read as Unknown, as do 0 and negative values.
            switch (status)
            {
                case 1: return Resources.StatusDesc_Up;
                case 2: return Resources.StatusDesc_Down;
                case 3: return Resources.StatusDesc_Warning;
                case 4: return Resources.StatusDesc_Shutdown;
                case 5: return Resources.StatusDesc_Testing;
                case 7: return Resources.StatusDesc_NotPresent;
                case 8: return Resources.StatusDesc_LowerLayerDown;
                case 9: return Resources.StatusDesc_Unmanaged;
                case 10: return Resources.StatusDesc_Unplugged;
                case 11: return Resources.StatusDesc_External;
                case 12: return Resources.StatusDesc_Unreachable;
                case 15: return Resources.StatusDesc_PartlyAvailable;
                case 16: return Resources.StatusDesc_Misconfigured;
                case 17: return Resources.StatusDesc_Undefined;
                case 19: return Resources.StatusDesc_Unconfirmed;
                case 24: return Resources.StatusDesc_Inactive;
                case 25: return Resources.StatusDesc_Expired;
                case 26: return Resources.StatusDesc_MonitoringDisabled;
                case 28: return Resources.StatusDesc_NotLicensed;
                case 29: return Resources.StatusDesc_Other;
                case 30: return Resources.StatusDesc_NotRunning;
                // Any value above 30 also returns Unknown; out-of-range input never throws.
                default: return Resources.StatusDesc_Unknown;
            }
        }
    }
}
