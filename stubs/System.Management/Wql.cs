// Answers the WQL of the System.Management stand-in from its host file: SELECT properties FROM class [WHERE condition]
// and ASSOCIATORS OF {object path} [WHERE AssocClass = class ResultClass = class].
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management
{
    /// <summary>
    /// Run tries the SELECT pattern before the ASSOCIATORS OF pattern and throws InvalidQuery when
    /// neither fits; a SELECT turns each host instance of the class into an object, drops those its
    /// WqlCondition rejects and, unless the list is a lone *, keeps only the named properties.
    /// </summary>
    internal static class Wql
    {
        private static readonly Regex Select = new Regex(@"^\s*select\s+(?<properties>.+?)\s+from\s+(?<class>\w+)\s*(?:\s+where\s+(?<condition>.*?))?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Associators = new Regex(@"^\s*associators\s+of\s+\{(?<path>[^}]*)\}\s*(?:where\s+(?<condition>.*?))?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex AssociatorsCondition = new Regex(@"(?<name>\w+)\s*=\s*(?<value>\w+)", RegexOptions.IgnoreCase);

        internal static List<ManagementBaseObject> Run(ManagementScope scope, string query)
        {
            Match select = Select.Match(query ?? string.Empty);
            if (select.Success)
            {
                return RunSelect(scope, select);
            }
            Match associators = Associators.Match(query ?? string.Empty);
            if (associators.Success)
            {
                return RunAssociators(scope, associators);
            }
            throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ");
        }

        private static List<ManagementBaseObject> RunSelect(ManagementScope scope, Match select)
        {
            string[] selected = select.Groups["properties"].Value.Split(',').Select(p => p.Trim()).ToArray();
            bool all = selected.Length == 1 && selected[0] == "*";
            WqlCondition condition = select.Groups["condition"].Success ? new WqlCondition(select.Groups["condition"].Value) : null;
            List<ManagementBaseObject> results = new List<ManagementBaseObject>();
            foreach (XElement instance in StandInHost.Instances(scope.Namespace, select.Groups["class"].Value))
            {
                ManagementObject result = StandInHost.ToObject(scope, instance);
                if (condition != null && !condition.Matches(result))
                {
                    continue;
                }
                if (!all)
                {
                    result.Load(selected.Select(name => Property(result, name)).ToList());
                }
                results.Add(result);
            }
            return results;
        }

        private static List<ManagementBaseObject> RunAssociators(ManagementScope scope, Match associators)
        {
            XElement source = StandInHost.Find(scope.Namespace, associators.Groups["path"].Value.Trim());
            if (source == null)
            {
                throw new ManagementException(ManagementStatus.NotFound, "Not found ");
            }
            string assocClass = null;
            string resultClass = null;
            // Only AssocClass and ResultClass are read here; other keywords of this clause that
            // WMI applies, such as Role, ResultRole or ClassDefsOnly, are passed over without
            // error.
            foreach (Match part in AssociatorsCondition.Matches(associators.Groups["condition"].Value))
            {
                if (part.Groups["name"].Value.Equals("AssocClass", StringComparison.OrdinalIgnoreCase))
                {
                    assocClass = part.Groups["value"].Value;
                }
                else if (part.Groups["name"].Value.Equals("ResultClass", StringComparison.OrdinalIgnoreCase))
                {
                    resultClass = part.Groups["value"].Value;
                }
            }
            return StandInHost.Associators(scope.Namespace, source, assocClass, resultClass)
                .Select(i => (ManagementBaseObject)StandInHost.ToObject(scope, i))
                .ToList();
        }

        /// <summary>
        /// A property of the object by name in any case; a name the class does not have makes the query invalid.
        /// </summary>
        internal static PropertyData Property(ManagementBaseObject instance, string name)
        {
            PropertyData property = instance.Properties.Find(name);
            if (property == null)
            {
                throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ");
            }
            return property;
        }
    }
}
