/*
 * Adds AddWithValueEx overloads to SqlParameterCollection that bind a null string or an empty
 * nullable value as DBNull.Value instead of null. SqlClient treats a parameter whose Value is null
 * as not supplied.
 */
using System;
using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.DAL
{
    using System.Data.SqlClient;

    public static class Extensions
    {
        public static void AddWithValueEx(
            this SqlParameterCollection parameters,
            string name,
            string value)
        {
            // A non-null string is passed through unchanged, so an empty string stays empty rather
            // than becoming NULL.
            parameters.AddWithValue(name, value == null ? DBNull.Value : value as object);
        }

        public static void AddWithValueEx(
            this SqlParameterCollection parameters,
            string name,
            int? value)
        {
            // A nullable holding 5 is boxed as int 5, while null becomes DBNull. The DateTime? and
            // Guid? overloads below follow the same rule.
            parameters.AddWithValue(name, value != null && value.HasValue ? (object)value.Value : DBNull.Value);
        }
        public static void AddWithValueEx(
            this SqlParameterCollection parameters,
            string name,
            DateTime? value)
        {
            parameters.AddWithValue(name, value != null && value.HasValue ? (object)value.Value : DBNull.Value);
        }
        public static void AddWithValueEx(
            this SqlParameterCollection parameters,
            string name,
            Guid? value)
        {
            parameters.AddWithValue(name, value != null && value.HasValue ? (object)value.Value : DBNull.Value);
        }
    }
}
