/*
 * Splits a 16-bit STP port value into a 6-bit priority taken from the top bits and a 10-bit port
 * number. Any value with a bit set above bit 15, including every negative number, gives null. For
 * example, 0x8001 gives priority (0x8001 & 0xFC00) >> 10 = 32 and port 1.
 */
using System;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class StpPort : IEquatable<StpPort>
	{
		private readonly int priority;
		public int Priority { get { return priority; } }

		private readonly int port;
		public int Port { get { return port; } }

		public static StpPort TryCreate(int stpPort)
		{
			if ( (stpPort & ~0xffff) != 0 )
				return null;

			var priority = (stpPort & 0xFC00) >> 10;
			var port = (stpPort & 0x3FF);

			return new StpPort(priority, port);
		}

		private StpPort(int priority, int port)
		{
			this.priority = priority;
			this.port = port;
		}

		#region Equality members

		public bool Equals(StpPort other)
		{
			if ( other == null )
				return false;

			return port == other.port && priority == other.priority;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as StpPort);

		}

		public override int GetHashCode()
		{
			// Rebuilds the original 16-bit value; since priority stays below 64 and port below
			// 1024, distinct ports never share a hash.
			return port | (priority << 10);
		}

		public override string ToString()
		{
			return string.Format("Port: {0} Priority: {1}", port, priority);
		}

		#endregion
	}
}
