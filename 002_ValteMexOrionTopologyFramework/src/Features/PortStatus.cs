/*
 * Wraps a non-negative status code as an immutable object compared and hashed by its number.
 * TryCreate rejects negatives with null and returns one of ten shared instances for 0 to 9.
 * Anything larger gets a new object, with no upper bound.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
    using System;
    using ValteMex.Orion.Topology.Framework.Engine;

    public sealed class PortStatus : IEquatable<PortStatus>, IGetHash
    {
        private const int BasicStatusesCount = 10;
        private static readonly PortStatus[] BasicStatuses;
        private readonly int value;

        static PortStatus()
        {
            BasicStatuses = new PortStatus[BasicStatusesCount];

            for (int i = 0; i < BasicStatusesCount; i++)
            {
                BasicStatuses[i] = new PortStatus(i);
            }
        }

        public static PortStatus TryCreate(string status)
        {
            int t;
            // Null or non-numeric text gives null; "-3" parses but is then refused by the negative
            // check.
            return int.TryParse(status, out t) ? TryCreate(t) : null;
        }

        public static PortStatus TryCreate(int status)
        {
            if (status < 0)
            {
                return null;
            }

            // Example: 4 returns BasicStatuses[4], the same object on every call, while 42 returns
            // a fresh instance that still equals any other PortStatus of 42.
            if (status < BasicStatuses.Length)
            {
                return BasicStatuses[status];
            }

            return new PortStatus(status);
        }

        public int Value
        {
            get { return this.value; }
        }

        private PortStatus(int value)
        {
            this.value = value;
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public int GetHash()
        {
            return this.GetHashCode();
        }

        public bool Equals(PortStatus other)
        {
            if (other == null)
            {
                return false;
            }

            return this.value == other.value;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PortStatus);
        }

        public override string ToString()
        {
            return this.value.ToString();
        }
    }
}
