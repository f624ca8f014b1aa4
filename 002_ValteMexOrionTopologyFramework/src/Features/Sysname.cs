/*
 * Wraps a node's system name as a feature under FeatureId.Sysname, compared, hashed and printed
 * through its NString. TryCreate gives null when NString.Create does. A nested validator, made
 * through CreateValidatorByLength, passes names of at least a minimum length and drops shorter
 * ones with a debug log entry.
 */
using System;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Logging;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// Node system name, FeatureID 2. Equality and hash come from the wrapped NString.
	/// </summary>
	public sealed class Sysname : IFeature, IEquatable<Sysname>, IGetHash
	{
		readonly NString _value;

		public static Sysname TryCreate(string input)
		{
			var value = NString.Create(input);
			if (value == null)
				return null;

			return new Sysname(value);
		}

		Sysname(NString value)
		{
			this._value = value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public bool Equals(Sysname other)
		{
			if (other == null)
				return false;

			return this._value.Equals(other._value);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Sysname);
		}

		public override string ToString()
		{
			return _value.ToString();
		}

		sealed class ValidatorByLength : IValidator<Sysname>
		{
			static readonly Log log = new Log();
			private readonly int _minLength;

			public ValidatorByLength(int minLength)
			{
				_minLength = minLength;
			}

			/// <summary>
			/// Returns the same instance or null, never a new object. With minLength 2, a
			/// one-character name is dropped and logged, while a two-character name is kept.
			/// </summary>
			public Sysname Check(Sysname item)
			{
				if (item == null)
					return null;
				if (item._value.Value.Length < _minLength)
				{
					log.DebugFormat("Input Sysname {0} rejected because of insufficient length. Required length is {1}.", item, _minLength);
					return null;
				}

				return item;
			}
		}

		public static IValidator<Sysname> CreateValidatorByLength(int minLength)
		{
			return new ValidatorByLength(minLength);
		}

		public int FeatureID
		{
			get { return FeatureId.Sysname; }
		}
	}
}
