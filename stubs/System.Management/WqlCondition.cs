// The WHERE condition of a WQL SELECT, for the System.Management stand-in: comparisons (=, <>, !=, <, >, <=, >=,
// LIKE, IS [NOT] NULL) of a property with a string, number, TRUE, FALSE or NULL, joined by AND, OR, NOT and
// parentheses. Strings compare without regard to case, as WQL's do.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// The constructor splits the text into typed tokens with one regex and throws InvalidQuery
    /// when any text other than whitespace does not fit a token. It then parses the tokens by
    /// recursive descent into a single predicate that Matches calls for each object. In that parse,
    /// NOT binds tightest, then AND, then OR, so "a = 1 OR b = 2 AND NOT c = 3" reads as a = 1 OR
    /// (b = 2 AND (NOT c = 3)). Property names are looked up through Wql.Property only when an
    /// object is tested, so an unknown name fails then rather than at construction.
    /// </summary>
    internal class WqlCondition
    {
        private static readonly Regex Token = new Regex(
            @"\s*(?:(?<string>""(?:\\.|[^""\\])*""|'(?:\\.|[^'\\])*')|(?<number>[-+]?\d+(?:\.\d+)?)|(?<op><=|>=|<>|!=|=|<|>)|(?<punct>[()])|(?<word>[A-Za-z_][A-Za-z0-9_]*))",
            RegexOptions.Compiled);

        private readonly List<KeyValuePair<string, string>> tokens = new List<KeyValuePair<string, string>>();
        private readonly Func<ManagementBaseObject, bool> predicate;
        private int position;

        public WqlCondition(string condition)
        {
            int index = 0;
            while (index < condition.Length)
            {
                Match match = Token.Match(condition, index);
                if (!match.Success || match.Index != index)
                {
                    if (condition.Substring(index).Trim().Length == 0)
                    {
                        break;
                    }
                    throw Invalid();
                }
                foreach (string kind in new[] { "string", "number", "op", "punct", "word" })
                {
                    if (match.Groups[kind].Success)
                    {
                        tokens.Add(new KeyValuePair<string, string>(kind, match.Groups[kind].Value));
                    }
                }
                index += match.Length;
            }
            predicate = Or();
            if (position != tokens.Count)
            {
                throw Invalid();
            }
        }

        public bool Matches(ManagementBaseObject instance)
        {
            return predicate(instance);
        }

        private static ManagementException Invalid()
        {
            return new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ");
        }

        private bool IsNext(string kind, string text)
        {
            return position < tokens.Count && tokens[position].Key == kind
                && string.Equals(tokens[position].Value, text, StringComparison.OrdinalIgnoreCase);
        }

        private KeyValuePair<string, string> Take()
        {
            if (position >= tokens.Count)
            {
                throw Invalid();
            }
            return tokens[position++];
        }

        private Func<ManagementBaseObject, bool> Or()
        {
            Func<ManagementBaseObject, bool> left = And();
            while (IsNext("word", "OR"))
            {
                position++;
                Func<ManagementBaseObject, bool> first = left, second = And();
                left = o => first(o) || second(o);
            }
            return left;
        }

        private Func<ManagementBaseObject, bool> And()
        {
            Func<ManagementBaseObject, bool> left = Not();
            while (IsNext("word", "AND"))
            {
                position++;
                Func<ManagementBaseObject, bool> first = left, second = Not();
                left = o => first(o) && second(o);
            }
            return left;
        }

        private Func<ManagementBaseObject, bool> Not()
        {
            if (IsNext("word", "NOT"))
            {
                position++;
                Func<ManagementBaseObject, bool> inner = Not();
                return o => !inner(o);
            }
            if (IsNext("punct", "("))
            {
                position++;
                Func<ManagementBaseObject, bool> inner = Or();
                if (!IsNext("punct", ")"))
                {
                    throw Invalid();
                }
                position++;
                return inner;
            }
            return Comparison();
        }

        private Func<ManagementBaseObject, bool> Comparison()
        {
            KeyValuePair<string, string> property = Take();
            if (property.Key != "word")
            {
                throw Invalid();
            }
            string name = property.Value;
            if (IsNext("word", "IS"))
            {
                position++;
                bool not = IsNext("word", "NOT");
                if (not)
                {
                    position++;
                }
                if (!IsNext("word", "NULL"))
                {
                    throw Invalid();
                }
                position++;
                return o => (Wql.Property(o, name).Value == null) != not;
            }
            string op = IsNext("word", "LIKE") ? "LIKE" : Take().Value;
            if (op == "LIKE")
            {
                position++;
            }
            else if (tokens[position - 1].Key != "op")
            {
                throw Invalid();
            }
            object literal = Literal(Take());
            return o => Compare(Wql.Property(o, name).Value, op, literal);
        }

        private static object Literal(KeyValuePair<string, string> token)
        {
            switch (token.Key)
            {
                case "string":
                    return Regex.Replace(token.Value.Substring(1, token.Value.Length - 2), @"\\(.)", "$1");
                case "number":
                    return decimal.Parse(token.Value, CultureInfo.InvariantCulture);
                case "word":
                    if (token.Value.Equals("NULL", StringComparison.OrdinalIgnoreCase))
                    {
                        return null;
                    }
                    if (token.Value.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || token.Value.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                    {
                        return bool.Parse(token.Value);
                    }
                    break;
            }
            throw Invalid();
        }

        private static bool Compare(object value, string op, object literal)
        {
            if (literal == null || value == null)
            {
                bool bothNull = literal == null && value == null;
                return op == "=" ? bothNull : (op == "<>" || op == "!=") && !bothNull && literal == null;
            }
            if (value is Array)
            {
                return false;
            }
            int order;
            if (value is bool)
            {
                bool wanted = literal is bool ? (bool)literal
                    : literal is decimal ? (decimal)literal != 0
                    : bool.Parse((string)literal);
                order = ((bool)value).CompareTo(wanted);
            }
            else if (value is string || value is char)
            {
                string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                string wanted = Convert.ToString(literal, CultureInfo.InvariantCulture);
                if (op == "LIKE")
                {
                    return Like(wanted).IsMatch(text);
                }
                order = string.Compare(text, wanted, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                order = Convert.ToDecimal(value, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(literal, CultureInfo.InvariantCulture));
            }
            switch (op)
            {
                case "=": return order == 0;
                case "<>":
                case "!=": return order != 0;
                case "<": return order < 0;
                case ">": return order > 0;
                case "<=": return order <= 0;
                case ">=": return order >= 0;
                default: throw Invalid();
            }
        }

        /// <summary>
        /// A LIKE pattern as a regular expression: % any run of characters, _ any one, [...] one of a set.
        /// </summary>
        private static Regex Like(string pattern)
        {
            StringBuilder regex = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                int close = c == '[' ? pattern.IndexOf(']', i + 1) : -1;
                if (c == '%')
                {
                    regex.Append(".*");
                }
                else if (c == '_')
                {
                    regex.Append('.');
                }
                else if (close > i)
                {
                    string set = pattern.Substring(i + 1, close - i - 1);
                    regex.Append('[').Append(set.StartsWith("^") ? "^" + Regex.Escape(set.Substring(1)) : Regex.Escape(set)).Append(']');
                    i = close;
                }
                else
                {
                    regex.Append(Regex.Escape(c.ToString()));
                }
            }
            return new Regex(regex.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
