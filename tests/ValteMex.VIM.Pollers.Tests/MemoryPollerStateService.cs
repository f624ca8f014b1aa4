/*
 * Holds the saved state as one byte array. OpenRead gives a fresh stream over it, or null before
 * anything is saved or after Clear. OpenWrite gives a buffer whose contents replace the state only
 * when that stream is disposed.
 */
using System.IO;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.VIM.Pollers.Tests
{
    /// <summary>
    /// The collector's state service for the tests: keeps a poller's state between its jobs in memory.
    /// </summary>
    public class MemoryPollerStateService : IPollerStateService
    {
        private byte[] state;

        public Stream OpenRead()
        {
            return state == null ? null : new MemoryStream(state);
        }

        public Stream OpenWrite()
        {
            return new StateStream(this);
        }

        public void Clear()
        {
            state = null;
        }

        private class StateStream : MemoryStream
        {
            private readonly MemoryPollerStateService owner;

            public StateStream(MemoryPollerStateService owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A writer that is never disposed leaves the earlier state in place.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                owner.state = ToArray();
                base.Dispose(disposing);
            }
        }
    }
}
