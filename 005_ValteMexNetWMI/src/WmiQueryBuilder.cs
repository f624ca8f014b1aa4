/*
 * Builds WQL select queries and their WHERE conditions for System.Management's SelectQuery. A
 * condition is made from a field, an operator and one or more values joined with OR. String values
 * are quoted and escaped; other values are formatted with the invariant culture. The condition is
 * then merged into the query's existing Condition with AND or OR, wrapping the earlier text in
 * parentheses. The obsolete AddCondition takes a finished condition string and only doubles its
 * backslashes before merging.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;

namespace ValteMex.Net.WMI
{
    public static class WmiQueryBuilder
    {
        private const char StringValueDelimiter = '"';

        private static readonly char[] EscapedChars = { '\\', '"' };
        /// <summary>
        /// Builds a capturing character class of the escaped characters, so it matches a backslash
        /// or a double quote.
        /// </summary>
        private static readonly Regex EscapingRegex = new Regex(@"([" +
                                                                EscapedChars.Aggregate(string.Empty,
                                                                    (seed, ch) =>
                                                                        seed + Regex.Escape(ch.ToString())) + @"])");

        public static readonly string EquivalenceOperator = "=";

        public enum WQLConditionType
        {
            None,
            Or,
            And
        };

        public static SelectQuery GetSelectQuery(string queryClassName, params string[] selectedFields)
        {
            // No condition is set here; conditions are added afterwards through AddCondition.
            return new SelectQuery(queryClassName, null, selectedFields);
        }

        public static string BuildConditionString<TDataType>(string fieldName, params TDataType[] filteredValues)
            where TDataType : IConvertible, IComparable<TDataType>
        {
            return BuildConditionString(EquivalenceOperator, fieldName, filteredValues);
        }

        /// <summary>
        /// Each value gives one comparison, and the comparisons are joined with OR. For example,
        /// "Name" with "a" and "b" gives Name = "a" OR Name = "b". An empty value array gives an
        /// empty string.
        /// </summary>
        private static string BuildConditionString<TDataType>(string fieldOperator, string fieldName,
            params TDataType[] filteredValues) where TDataType : IConvertible, IComparable<TDataType>
        {
            StringBuilder sb = new StringBuilder();
            for (var i = 0; i < filteredValues.Length; i++)
            {
                var value = filteredValues[i];
                if (i != 0)
                {
                    sb.Append(" OR ");
                }

                if (typeof(TDataType) == typeof(string))
                {
                    var escapedValue = EncodeValue(value as string);
                    // Placeholder 3 is the quote character, placed on both sides of the escaped
                    // value.
                    sb.AppendFormat(@"{0} {1} {3}{2}{3}", fieldName, fieldOperator, escapedValue, StringValueDelimiter);
                }
                else
                {
                    // Non-string values are not quoted. The invariant culture keeps 1.5 as "1.5"
                    // in every locale.
                    sb.AppendFormat(CultureInfo.InvariantCulture, @"{0} {1} {2}", fieldName, fieldOperator, value);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Null or empty text is returned unchanged; a\b becomes a\\b.
        /// </summary>
        public static string EscapeBackSlashes(string text)
        {
            if (!String.IsNullOrEmpty(text))
            {
                text = text.Replace(@"\", @"\\");
            }

            return text;
        }

        /// <summary>
        /// An empty condition is rejected like a null one. Only backslashes are doubled here;
        /// quotes in the text are left as given.
        /// </summary>
        [Obsolete("Use method with AddCondition with TDataType parameter. Obsolete since Core 2018.4 (Quake) release.")]
        public static void AddCondition(this SelectQuery query, string condition,
            WQLConditionType conditionType = WQLConditionType.And)
        {
            if (string.IsNullOrEmpty(condition))
            {
                throw new ArgumentNullException(@"condition");
            }
            condition = EscapeBackSlashes(condition);

            AddSafeCondition(query, condition, conditionType);
        }

        /// <summary>
        /// The first condition ignores conditionType. Later ones wrap the existing condition in
        /// parentheses, so A then B OR C gives (A) OR B, and then (…) AND (C).
        /// </summary>
        private static void AddSafeCondition(SelectQuery query, string condition, WQLConditionType conditionType)
        {
            var localCondition = conditionType;
            if (string.IsNullOrEmpty(query.Condition))
            {
                localCondition = WQLConditionType.None;
            }

            switch (localCondition)
            {
                case WQLConditionType.Or:
                    query.Condition = $"({query.Condition}) OR {condition}";
                    break;
                case WQLConditionType.And:
                    query.Condition = $"({query.Condition}) AND ({condition})";
                    break;
                default:
                    query.Condition = condition;
                    break;
            }
        }

        /// <summary>
        /// Puts a backslash before each backslash or quote, so a"b\c becomes a\"b\\c. Null and
        /// empty values come back unchanged.
        /// </summary>
        public static string EncodeValue(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }

            return EscapingRegex.Replace(value, @"\$1");
        }

        public static void AddCondition<TDataType>(SelectQuery query, string fieldName, WQLConditionType conditionType,
            params TDataType[] filteredValues) where TDataType : IConvertible, IComparable<TDataType>
        {
            AddCondition(query, EquivalenceOperator, fieldName, conditionType, filteredValues);
        }

        /// <summary>
        /// The query, field name and operator are checked before any text is built, so a failed
        /// check leaves the query's Condition untouched.
        /// </summary>
        public static void AddCondition<TDataType>(SelectQuery query, string fieldOperator, string fieldName,
            WQLConditionType conditionType,
            params TDataType[] filteredValues) where TDataType : IConvertible, IComparable<TDataType>
        {
            if (query == null)
            {
                throw new ArgumentNullException(@"query");
            }

            if (String.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentException(@"fieldName");
            }

            if (String.IsNullOrEmpty(fieldOperator))
            {
                throw new ArgumentException(@"fieldOperator");
            }

            var condition = BuildConditionString(fieldOperator, fieldName, filteredValues);

            AddSafeCondition(query, condition, conditionType);
        }


    }
}
