/*
 * Wraps a system description as node feature 350, built through NString. TryCreate returns null
 * when NString.Create yields null, so input that NString turns away never becomes a feature.
 * Equality and hashing defer to the wrapped NString. Two validators come from factory methods. One
 * returns every item unchanged. The other returns null for a null item or for text shorter than a
 * minimum length, logging each rejection at debug level, and otherwise returns the same instance
 * it was given.
 */
using System;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Logging;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class SysDescription : IFeature, IEquatable<SysDescription>,  IGetHash
	{
		#region Creation members

		readonly NString _value;

		public static SysDescription TryCreate(string input)
		{
			var value = NString.Create(input);
			if (value == null)
				return null;
			
			return new SysDescription(value);
		}

		SysDescription(NString value)
		{
			this._value = value;
		}

		#endregion

		#region Equality members

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public bool Equals(SysDescription other)
		{
			if (other == null)
				return false;
			
			return this._value.Equals(other._value);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as SysDescription);
		}

		#endregion

		public override string ToString()
		{
			return _value.ToString();
		}

		sealed class EmptyValidator : IValidator<SysDescription>
		{
			public SysDescription Check(SysDescription item)
			{
				return item;
			}			
		}

		sealed class ValidatorByLength : IValidator<SysDescription>
		{
			/// <summary>
			/// A single static log is shared by all length validators.
			/// </summary>
			static readonly Log log = new Log();
			private readonly int _minLength;

			public ValidatorByLength(int minLength)
			{
				_minLength = minLength;
			}

			public SysDescription Check(SysDescription item)
			{
				if (item == null)
					return null;
				// The check uses the length of the NString's Value; for example, minLength 5
				// rejects "abc" and keeps "abcde".
				if (item._value.Value.Length < _minLength)
				{
					log.DebugFormat("Input SysDescription {0} rejected because of insufficient length. Required length is {1}.", item, _minLength);
					return null;
				}

				return item;
			}
		}

		public static IValidator<SysDescription> CreateEmptyValidator()
		{
			return new EmptyValidator();
		}

		public static IValidator<SysDescription> CreateValidatorByLength(int minLength)
		{
			return new ValidatorByLength(minLength);
		}

		public int FeatureID
		{
			get { return 350; }
		}
	}
}
