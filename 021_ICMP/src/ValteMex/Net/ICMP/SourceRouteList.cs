using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// The source route addresses of an ICMP echo request; the owning request is told of every change.
    /// </summary>
    public sealed class SourceRouteList : Collection<IPAddress>
    {
        private SourceRouteListChanged _changed;

        internal SourceRouteList(SourceRouteListChanged changed)
        {
            _changed = changed;
        }

        protected override void InsertItem(int index, IPAddress item)
        {
            base.InsertItem(index, item);
            _changed();
        }

        protected override void SetItem(int index, IPAddress item)
        {
            base.SetItem(index, item);
            _changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _changed();
        }

        /// <summary>
        /// The addresses in order, each in network byte order.
        /// </summary>
        internal Byte[] ToByteArray()
        {
            List<Byte> bytes = new List<Byte>();
            foreach (IPAddress address in this)
            {
                bytes.AddRange(address.GetAddressBytes());
            }
            return bytes.ToArray();
        }
    }
}
