using System;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Called by a business layer proxy with the exception of a failed call, before the proxy
    /// rethrows it.
    /// </summary>
    public delegate void HandleBusinessLayerException(Exception ex);
}
