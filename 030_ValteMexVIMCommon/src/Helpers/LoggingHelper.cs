using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ValteMex.VIM.Common.Helpers
{
    /// <summary>
    /// The helper methods for diags messages
    /// </summary>
    public class LoggingHelper
    {
        /// <summary>
        /// Builds parsable log message for given object
        /// </summary>
        /// <param name="objectToDump">Object to build log message for</param>
        /// <returns>Log message with dumped object internals</returns>
        public static string DumpObjectProperties(object objectToDump)
        {
            return DumpObjectProperties(objectToDump, false);
        }

        /// <summary>
        /// Builds parsable log message for given object
        /// </summary>
        /// <param name="objectToDump">Object to build log message for</param>
        /// <param name="includeNullValues">Should include NULL values into dump</param>
        /// <returns>Log message with dumped object internals</returns>
        public static string DumpObjectProperties(object objectToDump, bool includeNullValues)
        {
            if (objectToDump == null)
                return "[null]";

            var sb = new StringBuilder();

            var type = objectToDump.GetType();

            sb.AppendFormat("[{0}]: ", type.Name);

            // Indexers are skipped because GetValue with no index arguments would throw on them.
            // Ordinal sorting keeps the property order the same on every run.
            var properties = type.GetProperties()
                .Where(p => !p.GetIndexParameters().Any())
                .OrderBy(p => p.Name, StringComparer.Ordinal)
                .ToList();

            if (properties.Count > 0)
            {
                sb.AppendLine("{");
                foreach (var p in properties)
                {
                    object value;
                    // A getter that throws aborts the whole dump with TargetInvocationException.
                    value = p.GetValue(objectToDump, null);

                    if (value != null)
                    {
                        // Tests the declared property type, not the runtime value. A list held in
                        // an object-typed property prints via its ToString.
                        if (p.PropertyType != typeof(string) && // Exclude string type
                             p.PropertyType.GetInterfaces().Any(t => t == typeof(IEnumerable)))
                        {
                            sb.AppendFormat("{0}: [", p.Name);
                            // isFirst turns true after the first item is written, so ", " precedes
                            // every later item: "Items: [1, 2, 3]".
                            bool isFirst = false;
                            var enumerable = (IEnumerable)value; // Can not iterate IEnumerable<T>
                            foreach (var item in enumerable)
                            {
                                if (isFirst)
                                {
                                    sb.Append(", ");
                                }

                                // Items print via ToString; a null item appends nothing.
                                sb.Append(item);
                                isFirst = true;
                            }

                            sb.AppendLine("]");
                        }
                        else
                        {
                            sb.AppendFormat("{0}: {1}", p.Name, value);
                            sb.AppendLine();
                        }
                    }
                    else if (includeNullValues)
                    {
                        sb.AppendFormat("{0}: [null]", p.Name);
                        sb.AppendLine();
                    }
                }

                sb.AppendLine("}");
            }
            else
            {
                // A type with no non-indexer public properties is dumped through its ToString.
                sb.AppendLine(objectToDump.ToString());
            }

            return sb.ToString();
        }
    }
}
