/*
 * Maps a KnownCertHandlers value to its handler: Default yields a DefaultCertHandler, and any
 * other value throws ArgumentOutOfRangeException.
 */
using System;

namespace ValteMex.NTM.Security
{
    public class CertHandlersFactory
    {
        public ICertHandler GetHandler(KnownCertHandlers handler)
        {
            switch (handler)
            {
                case KnownCertHandlers.Default:
                    return new DefaultCertHandler();
                default:
                    throw new ArgumentOutOfRangeException("handler");
            }
        }
    }
}
