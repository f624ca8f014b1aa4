/*
 * Wraps a ManagementScope with an ownership flag: a connection built straight from a scope owns
 * it, while a copy shares the same scope without owning it. On dispose, only an owning,
 * still-connected instance decrements the active-connection performance counter, so copies handed
 * out never decrement it a second time.
 */
using System;
using System.Management;
using ValteMex.Common;

namespace ValteMex.Net.WMI
{
  public class WmiConnection : DisposableBase
  {
    public ManagementScope Scope { get; private set; }

    public bool ConnectionExclusivelyOwned { get; set; }

    public WmiConnection(WmiConnection connection)
    {
      this.Scope = connection.Scope;
      this.ConnectionExclusivelyOwned = false;
    }

    internal WmiConnection(ManagementScope scope)
    {
      if (scope == null)
        throw new ArgumentNullException(nameof (scope));
      this.Scope = scope;
      this.ConnectionExclusivelyOwned = true;
    }

    public WmiConnection GetShallowCopy()
    {
      return new WmiConnection(this);
    }

    protected override void Dispose(bool disposing)
    {
      if (!this.Disposed)
      {
        if (this.ConnectionExclusivelyOwned && this.Scope != null && this.Scope.IsConnected)
          WmiPerfCounters.Instance.DecrementActiveConnectionCount();
        base.Dispose(disposing);
      }
    }
  }
}
