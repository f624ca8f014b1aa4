using ValteMex.Logging;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.CloudMonitoring
{
    /// <summary>
    /// Static class to help with cloud instance state management.
    /// </summary>
    public static class InstanceStateHelper
    {
        // keep lowercase
        public const string UnknownState = "unknown";

        private static readonly Log Logger = new Log();

        /// <summary>
        /// Converts a cloud instance state string to a valid CloudInstanceState enum value.
        /// </summary>
        /// <param name="state">Cloud instance state</param>
        /// <returns>CloudInstanceState enum value</returns>
        public static CloudInstanceState StateStringToCloudInstanceStateEnum(string state)
        {
            // Dashes are removed so that values such as shutting-down match the member name
            // ShuttingDown; a null state throws here.
            string nameOfState = state.Replace("-", string.Empty); // remove dashes
            // Strings that match no member, and those EnumHelper cannot parse, fall back to
            // Unknown instead of throwing.
            CloudInstanceState instanceState = EnumHelper.GetEnumValue(nameOfState, CloudInstanceState.Unknown);

            if (instanceState == CloudInstanceState.Unknown)
            {
                // Logged at error level, so unexpected states show up without stopping the caller.
                Logger.ErrorFormat("String not recognized as valid CloudInstanceState: '{0}'", state);
            }

            return instanceState;
        }
    }
}
