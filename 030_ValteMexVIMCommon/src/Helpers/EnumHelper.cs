/*
 * Converts ints and strings to enum values, reads an attribute from an enum member, and lists an
 * enum's values. Each method checks at runtime that TEnum is an enum, because the struct
 * constraint also admits non-enum value types. The overloads that take a default fall back to it
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace ValteMex.VIM.Common.Helpers
{
    public static class EnumHelper
    {
        public static TEnum GetEnumValue<TEnum>(int value)
            where TEnum : struct
        {
            Type type = typeof(TEnum);
            if (!type.IsEnum)
                throw new ArgumentException(string.Format("Type {0} is not enum.", type.Name));

            // Enum.IsDefined matches only declared members, so for flags A=1 and B=2 the value 3
            // is not defined and throws below. A value passed for an enum whose underlying type is
            // not int makes IsDefined itself throw ArgumentException.
            if (Enum.IsDefined(type, value))
            {
                return (TEnum)Enum.ToObject(type, value);
            }
            else
            {
                throw new IndexOutOfRangeException(string.Format("Value '{0}' is not defined in '{1}' enum.", value, type.Name));
            }
        }

        public static TEnum GetEnumValue<TEnum>(int value, TEnum defaultValue)
            where TEnum : struct
        {
            Type type = typeof(TEnum);
            if (!type.IsEnum)
                throw new ArgumentException(string.Format("Type {0} is not enum.", type.Name));

            if (Enum.IsDefined(type, value))
            {
                return (TEnum)Enum.ToObject(type, value);
            }
            else
            {
                return defaultValue;
            }
        }

        public static TEnum GetEnumValue<TEnum>(string value)
            where TEnum : struct
        {
            var type = typeof(TEnum);
            if (!type.IsEnum)
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Type {0} is not enum.", type.Name));

            // Parsing ignores case and also accepts numeric strings and comma-separated names. For
            // example, "42" yields 42 cast to TEnum even when no member has that value.
            return (TEnum)Enum.Parse(type, value, true);
        }

        public static TEnum GetEnumValue<TEnum>(string value, TEnum defaultValue)
            where TEnum : struct
        {
            var type = typeof(TEnum);
            if (!type.IsEnum)
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Type {0} is not enum.", type.Name));

            try
            {
                // The catch covers null, empty and unknown strings alike, so all of them return
                // defaultValue.
                return GetEnumValue<TEnum>(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static TAttribute GetAttribute<TEnum, TAttribute>(TEnum enumValue)
            where TEnum : struct
            where TAttribute : Attribute
        {
            Type type = typeof(TEnum);
            if (!type.IsEnum)
                throw new ArgumentException(string.Format("Type {0} is not enum.", type.Name));

            // ToString of an undefined or combined flags value gives a number or "A, B", which
            // names no member, so the method throws.
            var members = type.GetMember(enumValue.ToString());
            if (members == null || members.Length == 0)
                throw new Exception(string.Format("Can't find member for value '{0}' in enum '{1}'.", enumValue.ToString(), type.Name));

            // Only the first attribute of type TAttribute on the member is returned, and inherited
            // attributes are not searched.
            var attributes = members[0].GetCustomAttributes(typeof(TAttribute), false);
            if ((attributes == null || attributes.Length == 0) || !(attributes[0] is TAttribute))
                throw new Exception(string.Format("Can't find attribute of type '{0}' for value '{1}' of enum '{2}'.",
                    typeof(TAttribute).Name, enumValue.ToString(), type.Name));

            return (TAttribute)attributes[0];
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
        Justification = "Validation occurs in constructor")]
        public static IEnumerable<TEnum> GetEnumValues<TEnum>()
            where TEnum : struct
        {
            var enumType = typeof(TEnum);
            if (!enumType.IsEnum)
                throw new ArgumentException(String.Format("Type {0} is not enum.", enumType.Name));
            // This is an iterator, so the enum check above runs on the first MoveNext, not when
            // GetEnumValues is called.
            foreach (var value in Enum.GetValues(enumType))
            {
                yield return (TEnum)value;
            }
        } 
    }
}
