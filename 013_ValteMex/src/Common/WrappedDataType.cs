using System;

namespace ValteMex.Common
{
	/// <summary>
	/// A class that wraps another <see cref="Type"/> to overload the different implicit
	/// and explicit operators allowing users to use the class without using the Data property.
	/// </summary>
	/// <typeparam name="TDataType">
	/// The <see cref="Type"/> to wrap within this <see cref="WrappedDataType{TDataType}"/>
	/// </typeparam>
	public class WrappedDataType<TDataType> : IAutoReset
	{
		/// <summary>
		/// Gets or sets the wrapped internal <see cref="Type"/>.
		/// </summary>
		public TDataType Data { get; set; }

		/// <summary>
		/// Initializes a new instance of the WrappedDataType class.
		/// </summary>
		public WrappedDataType() { Data = default(TDataType); }

		/// <summary>
		/// Overload of the implicit conversion operator to allow direct
		/// mapping from <see cref="WrappedDataType&lt;TDataType&gt;"/> to
		/// its underlying Type. i.e. 
		/// <code>
		/// WrappedDataType&lt;int&gt; data = 1;
		/// Console.WriteLine(data + data); // prints 2.
		/// </code>
		/// </summary>
		/// <param name="value">The WarppedDataType class to extract data from.</param>
		/// <returns>The typed data contained within the specificed WrappedDataType.</returns>
		public static implicit operator TDataType(WrappedDataType<TDataType> value)
		{
			// A null wrapper throws NullReferenceException here, not default(TDataType).
			return value.Data;
		}

		/// <summary>
		/// Overload of the implicit conversion operator to allow direct
		/// mapping from <typeparamref name="TDataType"/> to a
		/// <see cref="WrappedDataType&lt;TDataType&gt;"/>. i.e. 
		/// <code>
		/// WrappedDataType&lt;string&gt; data = "datavalue"; 
		/// Console.WriteLine(data);  // prints "datavalue"
		/// </code>
		/// </summary>
		/// <param name="value">The value of the typed Data to wrap within the WrappedDataType.</param>
		/// <returns>A new WrappedDataType containing the specified Data.</returns>
		public static implicit operator WrappedDataType<TDataType>(TDataType value)
		{
			// Every conversion makes a new wrapper. Assigning a plain value to a variable replaces
			// the reference, and other holders of the old wrapper keep the old Data.
			return new WrappedDataType<TDataType>() { Data = value };
		}

		/// <summary>
		/// Resets the underlying stored TDataType to its default value.
		/// </summary>
		public void Reset()
		{
			// For a reference type this sets Data to null. For a number it sets Data to 0.
			Data = default(TDataType);
		}
	}
}
