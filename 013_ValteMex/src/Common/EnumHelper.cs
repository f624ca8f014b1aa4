using System;

namespace ValteMex.Common
{
    /// <summary>
    /// This class provides helper methods which are useful when doing work with <see cref="Enum"/>.
    /// </summary>
    public static class EnumHelper
    {
        private static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        /// <summary>
        /// Retrieves the member of a given parameter <c>value</c>. The value is typically a string name of
        /// the member of enumeration <c>T</c> defined in the assembly. If the value does not exist in the
        /// enumeration a default value of enumeration <c>T</c> is returned.
        /// </summary>
        /// <remarks>
        /// This method does not return <c>NULL</c> in any case of an error. If an exception occures in the
        /// parsing the log will contain the error message and a default value of <c>Enum</c> contained in
        /// assembly <c>typeof(T)</c> is returned. This implies that the returned value should always be
        /// checked.
        /// </remarks>
        /// <typeparam name="T">The type of the enumeration defined in the project.</typeparam>
        /// <param name="value">The value which represents the member of the enumeration to be returned.
        /// This value should be a <see cref="String"/> object representing the member and valid member of
        /// enumeration <c>T</c>.</param>
        /// <returns>Returns a member of enumeration <c>T</c>.</returns>
        public static T GetMemberFromName<T>(string value)
        {
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric strings, even ones
                // that are not defined members.
                return (T)Enum.Parse(typeof(T), value);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("GetMemberFromName: Error Converting '{0}' to Enum. {1}", value, ex);
                // default(T) is the member with value 0, or plain 0 when the enum has no such
                // member, so it cannot be told apart from a real parse result.
                return default(T); //return default value of enumeration
            }
        }
    }
}
