/*
 * Expression tree for alert conditions, where each node has a type, a string value and an optional
 * child array. ToDisplayString walks the tree recursively to build readable text. Clone and
 * CloneDeep make shallow and full copies, and ExprComparer compares trees structurally and
 * provides a matching hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(ExprType))]
    public class Expr
    {
        [DataMember]
        public ExprType NodeType { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public Expr[] Child { get; set; }

        /// <summary>
        /// A negative index passes this check and then fails with IndexOutOfRangeException from the
        /// array access.
        /// </summary>
        public Expr this[int childIndex]
        {
            get
            {
                if (Child == null || Child.Length <= childIndex)
                    throw new IndexOutOfRangeException("No child available");

                return Child[childIndex];
            }
        }

        public Expr() { }

        /// <summary>
        /// Given no child arguments, params supplies an empty array, not null.
        /// </summary>
        public Expr(ExprType type, string value, params Expr[] child)
        {
            NodeType = type;
            Value = value;
            Child = child;
        }

        public string ToDisplayString()
        {
            var builder = new StringBuilder();

            BuildDisplayString(this, builder);

            return builder.ToString();
        }

        /// <summary>
        /// level is the nesting depth and only sets the indentation of the multi-line operator
        /// layout. Any NodeType other than the four handled here appends nothing.
        /// </summary>
        private static void BuildDisplayString(Expr expr, StringBuilder sb, int level = 0)
        {
            switch (expr.NodeType)
            {
                case ExprType.Constant:
                    // Constants are quoted, e.g. abc becomes 'abc'; a null Value gives ''.
                    sb.Append("'" + expr.Value + "'");
                    break;
                case ExprType.Field:
                case ExprType.Event:
                    // Fields and events print as [name], or with children as [name
                    // (child1,child2)].
                    sb.Append("[" + expr.Value);
                    if (expr.Child != null && expr.Child.Any())
                    {
                        sb.Append(" (");
                        BuildDisplayString(expr.Child[0], sb, level + 1);
                        for (int fieldChildIndex = 1; fieldChildIndex < expr.Child.Length; fieldChildIndex++)
                        {
                            sb.Append(',');
                            BuildDisplayString(expr.Child[fieldChildIndex], sb, level + 1);
                        }
                        sb.Append(")");
                    }
                    sb.Append("]");
                    break;
                case ExprType.Operator:
                    // An operator with no children prints as its bare value; with one child it
                    // uses prefix form, (op child).
                    if (expr.Child == null || expr.Child.Length == 0)
                        sb.Append(expr.Value);
                    else if (expr.Child.Length == 1)
                    {
                        sb.Append("(" + expr.Value + " ");
                        BuildDisplayString(expr.Child[0], sb, level + 1);
                        sb.Append(")");
                    }
                    else if (expr.Child.Any(c => c.NodeType == ExprType.Operator))
                    {
                        sb.Append("(\n").Append(' ', level * 2 + 2);
                        BuildDisplayString(expr.Child[0], sb, level + 1);
                        for (int childIndex = 1; childIndex < expr.Child.Length; childIndex++)
                        {
                            sb.Append('\n').Append(' ', level * 2 + 2).Append(expr.Value + " ");
                            BuildDisplayString(expr.Child[childIndex], sb, level + 1);
                        }
                        sb.Append("\n").Append(' ', level * 2).Append(")");
                    }
                    else
                    {
                        // Otherwise the operator sits between the children on one line, e.g. ([B]
                        // = '1').
                        sb.Append("(");
                        BuildDisplayString(expr.Child[0], sb, level + 1);
                        for (int childIndex = 1; childIndex < expr.Child.Length; childIndex++)
                        {
                            sb.Append(" " + expr.Value + " ");
                            BuildDisplayString(expr.Child[childIndex], sb, level + 1);
                        }
                        sb.Append(")");
                    }
                    break;
            }
        }

        public Expr Clone()
        {
            // Shallow copy: the Child array is shared, so replacing an element in one tree's Child
            // also changes the other tree.
            return (Expr)MemberwiseClone();
        }

        /// <summary>
        /// Creates a Deep cloned instance of the current <see cref="Expr"/> object
        /// </summary>
        /// <returns>Deep clone copy of the Expr instance</returns>
        public Expr CloneDeep()
        {
            // Passing null explicitly keeps a null Child null instead of letting params turn it
            // into an empty array.
            return new Expr(NodeType, Value, Child == null ? null : Child.Select(c => c.CloneDeep()).ToArray());
        }

        /// <summary>
        /// Two trees are equal when node types, values (ordinal string equality) and children match
        /// pairwise in order. Two null child arrays are equal; a null array and an empty one are
        /// not.
        /// </summary>
        public class ExprComparer : IEqualityComparer<Expr>
        {
            public bool Equals(Expr x, Expr y)
            {
                if(Expr.ReferenceEquals(x,y))
                    return true;

                if (x == null || y == null)
                    return false;

                if (x.NodeType != y.NodeType)
                    return false;

                if (x.Value != y.Value)
                    return false;

                if (x.Child == y.Child)
                    return true;

                if (x.Child == null || y.Child == null)
                    return false;

                if (x.Child.Length != y.Child.Length)
                    return false;

                for (int i = 0; i < x.Child.Length; i++)
                {
                    // Resolves to this comparer's Equals, so the comparison recurses through the
                    // whole subtree.
                    if (!Equals(x.Child[i], y.Child[i]))
                        return false;
                }

                return true;
            }

            public int GetHashCode(Expr obj)
            {
                if (obj == null)
                    return 0;

                // XORs the node type hash, the value hash (null treated as "") and the child
                // hashes. So child order does not change the hash, and two equal children cancel
                // out. Equal trees still hash alike because Equals compares every input used here.
                int hashValue = 0;
                hashValue ^= obj.NodeType.GetHashCode();
                hashValue ^= (obj.Value ?? "").GetHashCode();
                if (obj.Child != null)
                {
                    foreach (var childObj in obj.Child)
                    {
                        hashValue ^= GetHashCode(childObj);
                    }
                }

                return hashValue;
            }
        }
    }
}
