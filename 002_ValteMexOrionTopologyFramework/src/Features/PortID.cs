/*
 * Wraps a port number from 0 to 65535 as an immutable object compared and hashed by value. The
 * constructor is private, so TryCreate is the only way to get one. TryCreate range-checks the
 * number and returns null when it falls outside. For 0 to 1023 it hands back shared instances
 * built once in the static constructor.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
    using System;
    using ValteMex.Orion.Topology.Framework.Engine;

    public sealed class PortID : IEquatable<PortID>, IGetHash
    {
        private const int MaxPortNumber = ushort.MaxValue; //2^16-1
        private const int BasicPortCount = 1024;
        private static readonly PortID[] BasicPorts;

        private readonly ushort value;

        static PortID()
        {
            BasicPorts = new PortID[BasicPortCount];

            for (int i = 0; i < BasicPortCount; i++)
            {
                BasicPorts[i] = new PortID(unchecked((ushort)i));
            }
        }

        public static PortID TryCreate(string portID)
        {
            int t;
            // Text that int.TryParse rejects, including null, gives null; a parsed number still
            // has to pass the range check.
            return int.TryParse(portID, out t) ? TryCreate(t) : null;
        }

        public static PortID TryCreate(int portID)
        {
            if (portID < 0 || portID > MaxPortNumber)
            {
                return null;
            }

            // For example 80 returns the cached BasicPorts[80], 8080 allocates a new PortID, and
            // 70000 or -1 return null; the range check makes the unchecked ushort cast lossless.
            if (portID < BasicPorts.Length)
            {
                return BasicPorts[portID];
            }
            
            return new PortID(unchecked((ushort)portID));
        }

        public int Value
        {
            get { return this.value; }
        }

        internal ushort ValueLimited
        {
            get { return this.value; }
        }

        private PortID(ushort value)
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

        public bool Equals(PortID other)
        {
            if (other == null)
            {
                return false;
            }

            // Compares numbers, not references, so two separately allocated PortID objects for
            // 8080 are equal.
            return this.value == other.value;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PortID);
        }

        public override string ToString()
        {
            return this.value.ToString();
        }
    }
}
