using System;

namespace ValteMex.Orion.Topology.Framework.Common
{
	/// <summary>
	/// Trimmed, non-empty text compared without regard to case.
	/// </summary>
	public sealed class NString : IEquatable<NString>
	{
		/// <summary>
		/// Null, empty and whitespace-only input give null, so every instance holds trimmed,
		/// visible text.
		/// </summary>
		public static NString Create(string input)
		{
			if (string.IsNullOrWhiteSpace(input))
			{
				return null;
			}

			return new NString(input.Trim());
		}

		public string Value { get; private set; }

		private NString(string value)
		{
			Value = value;
		}

		public bool Equals(NString other)
		{
			if (other == null)
			{
				return false;
			}

			return string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as NString);
		}

		/// <summary>
		/// Hashes with the same case-insensitive comparer Equals uses, so "Abc" and "ABC" hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(Value);
		}

		public override string ToString()
		{
			return Value;
		}
	}
}
