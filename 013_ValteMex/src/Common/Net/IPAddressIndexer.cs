using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;

namespace ValteMex.Common.Net
{
    public class IPAddressIndexer : IEnumerator
    {
        #region Members

        private IPAddress _current;
        private IPAddressRange _range;

        #endregion

        #region Constructors

        /// <summary>
        /// Contructs a new IPAddressIterator
        /// </summary>
        /// <param name="range">The IPAddressRange to iterate</param>
        public IPAddressIndexer(IPAddressRange range)
        {
            _range = range;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the current IPAddress in the iteration
        /// </summary>
        public object Current
        {
            get
            {
                // Current throws before the first MoveNext and after Reset.
                if (_current != null)
                    return _current;
                else
                    throw new InvalidOperationException("Iterator not current");
            }
        }

        /// <summary>
        /// Moves to the next IPAddress
        /// </summary>
        /// <returns>Returns true if the iterator has more IP Addresses</returns>
        public bool MoveNext()
        {
            if (_current != null)
            {
                _current = IPHelper.GetNextIPAddress(_current);
            }
            else
            {
                // The first MoveNext starts at From, so the range is iterated inclusively.
                _current = _range.From;
            }

            // Returns false once the current address has moved past To; Current still holds that
            // address.
            return IPHelper.VerifyIncreasingByteArray(_current.GetAddressBytes(), _range.To.GetAddressBytes());
        }

        /// <summary>
        /// Resets the iteration back to the first IPAddress
        /// </summary>
        public void Reset()
        {
            _current = null;
        }
        #endregion

    }
}
