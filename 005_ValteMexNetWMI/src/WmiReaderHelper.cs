/*
 * Extension methods that read one named column from an IDataReader of WMI results and cast it to
 * the requested type. Where DateTime is requested, the column must hold a WMI datetime string,
 * which ManagementDateTimeConverter parses and which is then converted to UTC. One overload
 * replaces any failure with the caller's default. The others count the failure in the shared
 * WmiPerfCounters instance and throw WmiInvalidFieldException carrying the field name.
 */
using System;
using System.Data;
using System.Management;

namespace ValteMex.Net.WMI
{
    public static class WmiReaderHelper
    {
        /// <summary>
        /// Every exception, including a missing column, a null value or a failed cast, yields
        /// defaultValue without touching the error counters.
        /// </summary>
        public static TDataType ReadValue<TDataType>(this IDataReader reader, string filedName, TDataType defaultValue)
            where TDataType : IConvertible
        {
            try
            {
                if (typeof(TDataType) == typeof(DateTime))
                {
                    var time = ManagementDateTimeConverter.ToDateTime((string)reader[filedName]);
                    return (TDataType)(object)time.ToUniversalTime();
                }

                // This is an unboxing cast, so the stored type must match exactly: an Int32 value
                // read as long throws InvalidCastException.
                return (TDataType)reader[filedName];
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static TDataType ReadValue<TDataType>(this IDataReader reader, string filedName)
            where TDataType : IConvertible
        {
            try
            {
                if (typeof(TDataType) == typeof(DateTime))
                {
                    var time = ManagementDateTimeConverter.ToDateTime((string)reader[filedName]);
                    return (TDataType)(object)time.ToUniversalTime();
                }

                return (TDataType)reader[filedName];
            }
            catch (IndexOutOfRangeException ex)
            {
                WmiPerfCounters.Instance.IncrementTotalErrorCount();
                throw new WmiInvalidFieldException("Invalid field", filedName, ex);
            }
            catch (Exception ex)
            {
                WmiPerfCounters.Instance.IncrementTotalErrorCount();
                throw new WmiInvalidFieldException("Error reading field", filedName, ex);
            }
        }

        public static TDataType ReadNullableValue<TDataType>(this IDataReader reader, string filedName)
            where TDataType : IConvertible
        {
            try
            {
                var dbValue = reader[filedName];
                TDataType res = default;

                // Null and DBNull both give default(TDataType), such as 0 for int. No DateTime
                // conversion happens here.
                if (dbValue != null && !(dbValue is DBNull))
                {
                    res = (TDataType)dbValue;
                }

                return res;
            }
            catch (IndexOutOfRangeException ex)
            {
                WmiPerfCounters.Instance.IncrementTotalErrorCount();
                throw new WmiInvalidFieldException("Invalid field", filedName, ex);
            }
            catch (Exception ex)
            {
                WmiPerfCounters.Instance.IncrementTotalErrorCount();
                throw new WmiInvalidFieldException("Error reading field", filedName, ex);
            }
        }
    }
}
