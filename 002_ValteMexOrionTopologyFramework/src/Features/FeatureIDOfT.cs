namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// A feature id that also names the type of the feature stored under it.
	/// </summary>
	public sealed class FeatureID<T>
	{
		public int Value { get; private set; }

		public FeatureID(int value)
		{
			Value = value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
