namespace ValteMex.Orion.Topology.Framework.Common
{
	public static class Maybe
	{
		/// <summary>
		/// A null value gives None, so Some never wraps null.
		/// </summary>
		public static Maybe<T> Some<T>(T value)
		{
			return Maybe<T>.Some(value);
		}

		public static Maybe<T> None<T>()
		{
			return Maybe<T>.None;
		}
	}
}
