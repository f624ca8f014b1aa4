namespace ValteMex.Orion.Topology.Framework.Common
{
	/// <summary> Counter of integer values. </summary>
	public sealed class Counter
	{
		/// <summary> This method creates instance of <see cref="Counter"/>. </summary>
		/// <param name="initValue">the counter init value</param>
		/// <returns>the <see cref="Counter"/> instance</returns>
		public static Counter Create(int initValue)
		{
			return new Counter(initValue);
		}


		int Current;


		Counter(int start)
		{
			Current = start;
		}


		/// <summary>
		/// Returns the current value, then increments: Create(5) yields 5, 6, 7.
		/// </summary>
		public int Get()
		{
			return Current++;
		}
	}
}
