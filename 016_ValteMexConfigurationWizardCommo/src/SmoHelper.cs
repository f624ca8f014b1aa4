/*
 * Maps between SQL type names, SMO DataType objects and ADO.NET SqlDbType values, and inspects SMO
 * table indexes. Type names are resolved by reflection over DataType's public static members,
 * matched ignoring case. Names that take a length go to static factory methods and the rest to
 * static properties. The comparison helpers decide whether two SMO types count as the same, and
 * they relax the length check when either length is zero.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace ValteMex.ConfigurationWizard.Common
{
    public static class SmoHelper
    {
        public static Server GetSmoServer(System.Data.SqlClient.SqlConnection sqlConnection)
        {
            // A new Microsoft.Data.SqlClient connection is built from the string, so SMO does not
            // share the System.Data.SqlClient object passed in.
            return new Server(new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(sqlConnection.ConnectionString)));
        }

        public static DataType ConvertToSmoDataType(string sqlType, int maxLength)
        {
            // Decimal is built with scale 0 and precision maxLength, so ("decimal", 18) gives
            // decimal(18, 0).
            if (sqlType.ToLower() == "decimal")
            {
                return DataType.Decimal(0, maxLength);
            }

            // The max variants are tested before the char/binary check because "nvarcharmax" also
            // contains "char". Passing -1 leaves MaximumLength unset, so "NVarCharMax" resolves to
            // the property of that name.
            if ((sqlType.IndexOf("varcharmax", StringComparison.InvariantCultureIgnoreCase) != -1)
                || (sqlType.IndexOf("varbinarymax", StringComparison.InvariantCultureIgnoreCase) != -1))
            {
                return GetDataTypeProperty(sqlType, -1);
            }
            if ((sqlType.IndexOf("char", StringComparison.InvariantCultureIgnoreCase) != -1)
                || (sqlType.IndexOf("binary", StringComparison.InvariantCultureIgnoreCase) != -1))
            {
                // Char- and binary-family types are static methods taking a length, e.g. NVarChar(50).
                return GetDataTypeMethod(sqlType, maxLength);
            }

            // Everything else, such as "int" or "datetime", is looked up as a property; a name
            // that matches nothing returns null.
            return GetDataTypeProperty(sqlType, maxLength);
        }

        /// <summary>
        /// Picks the first public static DataType method with exactly one Int32 parameter whose
        /// name equals sqlType ignoring case. For example, "nvarchar" with 50 invokes NVarChar(50);
        /// no match returns null.
        /// </summary>
        private static DataType GetDataTypeMethod(string sqlType, int maxLength)
        {
            Type dataTypeType = typeof(DataType);

            foreach (MethodInfo mi in dataTypeType.GetMethods())
            {
                if (mi.IsStatic && mi.IsPublic && mi.ReturnType == dataTypeType)
                {
                    ParameterInfo[] pis = mi.GetParameters();

                    if (pis.Length == 1 && pis[0].ParameterType == typeof(Int32) && (String.Compare(mi.Name, sqlType, true) == 0))
                    {
                        return mi.Invoke(null, new object[]{ maxLength }) as DataType;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds a public static DataType property named like sqlType, ignoring case under the
        /// invariant culture. MaximumLength is overwritten only for a positive maxLength, so 0 or
        /// -1 keep the property's own length.
        /// </summary>
        private static DataType GetDataTypeProperty(string sqlType, int maxLength)
        {
            Type dataTypeType = typeof(DataType);

            foreach (PropertyInfo pi in dataTypeType.GetProperties(BindingFlags.Static | BindingFlags.Public))
            {
                if (pi.PropertyType == dataTypeType && (String.Compare(pi.Name, sqlType, true, CultureInfo.InvariantCulture) == 0))
                {
                    DataType result = pi.GetValue(null, null) as DataType;
                    if (maxLength > 0)
                    {
                        result.MaximumLength = maxLength;
                    }
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares only the SqlDataType enum, so nvarchar(50) and nvarchar(100) are equal here.
        /// </summary>
        public static bool SqlTypesEqual(DataType bean, DataType otherBean)
        {
            return bean.SqlDataType == otherBean.SqlDataType;
        }

        /// <summary>
        /// DataType.Decimal(1, 1) is built only to obtain the Decimal enum value, so precision and
        /// scale never affect the result.
        /// </summary>
        public static bool DataTypesEqual(DataType bean, DataType otherBean)
        {
            //  decimal types are always treated as equal
            if (bean.SqlDataType == otherBean.SqlDataType && bean.SqlDataType == DataType.Decimal(1, 1).SqlDataType)
            {
                return true;
            }

            bool result = false;

            // A zero length on either side drops the length check. For example, nvarchar(50)
            // matches nvarchar with length 0, while nvarchar(50) and nvarchar(100) differ.
            if (bean.MaximumLength == 0 || otherBean.MaximumLength == 0)
            {
                //  Compare only SQL type
                result = bean.SqlDataType == otherBean.SqlDataType;
            }
            else
            {
                result = bean.SqlDataType == otherBean.SqlDataType && bean.MaximumLength == otherBean.MaximumLength;
            }

            return result;
        }

        /// <summary>
        /// Returns the first primary-key index in the table's Indexes order, or null when the table
        /// has none.
        /// </summary>
        public static Index GetPrimaryKey(Table table)
        {
            List<Index> primaryKeys = GetIndexesByType(table, IndexKeyType.DriPrimaryKey);
            if (primaryKeys.Count == 0)
                return null;

            return primaryKeys[0];
        }

        /// <summary>
        /// Returns a new list, empty when nothing matches; the table's Indexes collection itself is
        /// not changed.
        /// </summary>
        public static List<Index> GetIndexesByType(Table table, IndexKeyType indexKeyType)
        {
            List<Index> result = new List<Index>();
            foreach (Index ndx in table.Indexes)
            {
                if (ndx.IndexKeyType == indexKeyType)
                {
                    result.Add(ndx);
                }
            }
            return result;
        }

        /// <summary>
        /// Max variants collapse to their base SqlDbType (NVarCharMax to NVarChar) and Numeric maps
        /// to Decimal, so the mapping cannot be reversed.
        /// </summary>
        public static SqlDbType GetSqlDbType(SqlDataType srcType)
        {
            switch (srcType)
            {
                case SqlDataType.BigInt:
                    return SqlDbType.BigInt;
                case SqlDataType.Binary:
                    return SqlDbType.Binary;
                case SqlDataType.Bit:
                    return SqlDbType.Bit;
                case SqlDataType.Char:
                    return SqlDbType.Char;
                case SqlDataType.DateTime:
                    return SqlDbType.DateTime;
                case SqlDataType.Decimal:
                    return SqlDbType.Decimal;
                case SqlDataType.Float:
                    return SqlDbType.Float;
                case SqlDataType.Image:
                    return SqlDbType.Image;
                case SqlDataType.Int:
                    return SqlDbType.Int;
                case SqlDataType.Money:
                    return SqlDbType.Money;
                case SqlDataType.NChar:
                    return SqlDbType.NChar;
                case SqlDataType.NText:
                    return SqlDbType.NText;
                case SqlDataType.NVarChar:
                    return SqlDbType.NVarChar;
                case SqlDataType.NVarCharMax:
                    return SqlDbType.NVarChar;
                case SqlDataType.Real:
                    return SqlDbType.Real;
                case SqlDataType.SmallDateTime:
                    return SqlDbType.SmallDateTime;
                case SqlDataType.SmallInt:
                    return SqlDbType.SmallInt;
                case SqlDataType.SmallMoney:
                    return SqlDbType.SmallMoney;
                case SqlDataType.Text:
                    return SqlDbType.Text;
                case SqlDataType.Timestamp:
                    return SqlDbType.Timestamp;
                case SqlDataType.TinyInt:
                    return SqlDbType.TinyInt;
                case SqlDataType.UniqueIdentifier:
                    return SqlDbType.UniqueIdentifier;
                case SqlDataType.VarBinary:
                    return SqlDbType.VarBinary;
                case SqlDataType.VarBinaryMax:
                    return SqlDbType.VarBinary;
                case SqlDataType.VarChar:
                    return SqlDbType.VarChar;
                case SqlDataType.VarCharMax:
                    return SqlDbType.VarChar;
                case SqlDataType.Variant:
                    return SqlDbType.Variant;
                case SqlDataType.Xml:
                    return SqlDbType.Xml;
                case SqlDataType.Numeric:
                    return SqlDbType.Decimal;
                case SqlDataType.Date:
                    return SqlDbType.Date;
                case SqlDataType.Time:
                    return SqlDbType.Time;
                case SqlDataType.DateTimeOffset:
                    return SqlDbType.DateTimeOffset;
                case SqlDataType.DateTime2:
                    return SqlDbType.DateTime2;
                // These types have no mapping and throw with the type named in the exception; any
                // enum value not listed throws with "srcType".
                case SqlDataType.None:
                case SqlDataType.UserDefinedDataType:
                case SqlDataType.UserDefinedType:
                case SqlDataType.SysName:
                case SqlDataType.UserDefinedTableType:
                case SqlDataType.HierarchyId:
                case SqlDataType.Geometry:
                case SqlDataType.Geography:
                    throw new ArgumentOutOfRangeException("Unsupported SQL type " + srcType);
                default:
                    throw new ArgumentOutOfRangeException("srcType");
            }
        }
    }

}
