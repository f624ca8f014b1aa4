/*
 * Turns a WmiRequest into a connected ManagementScope wrapped in an owning WmiConnection.
 * BuildConnection checks the target and namespace, then BuildConnectionOptions and
 * GetManagementPath choose credentials and server name by whether the target resolves to this
 * machine, and GetManagementScope joins the two. OpenConnection connects only a scope not yet
 * connected, through DoConnect, which repeats TryConnect with pauses. After the last failure it
 * logs a reverse-DNS diagnosis, then maps COM, access and management failures to WmiExceptionBase
 * subclasses while updating performance counters. The virtual members are overridable steps of
 * this chain.
 */
using ValteMex.Common.Net;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.Enums;
using ValteMex.Orion.Core.Common.WMI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;

namespace ValteMex.Net.WMI
{
  internal class WmiConnectionBuilder
  {
    /// <summary>
    /// Matches any character other than a word character or a backslash, so "root\cimv2" passes and
    /// "root/cimv2" is rejected.
    /// </summary>
    private static readonly Regex _invalidCharsRegex = new Regex("[^\\w\\\\]", RegexOptions.Compiled | RegexOptions.Singleline);
    private static readonly Log _log = new Log();

    internal static bool IsLocalAddress(string targetComputer)
    {
      if (string.IsNullOrEmpty(targetComputer))
        throw new ArgumentException("targetComputer can not be null or blank");
      // The literal loopback address is accepted without any DNS lookup.
      if (targetComputer.Equals("127.0.0.1"))
        return true;
      try
      {
        IPAddress[] hostAddresses1 = Dns.GetHostAddresses(targetComputer);
        IPAddress[] hostAddresses2 = Dns.GetHostAddresses(Dns.GetHostName());
        // Local when any address of the target is a loopback address or one of this host's own
        // addresses; a DNS failure is logged and rethrown, not treated as remote.
        if (((IEnumerable<IPAddress>) hostAddresses1).Any<IPAddress>((Func<IPAddress, bool>) (targetAddress => IPAddress.IsLoopback(targetAddress) || ((IEnumerable<IPAddress>) hostAddresses2).Contains<IPAddress>(targetAddress))))
          return true;
      }
      catch (Exception ex)
      {
        WmiConnectionBuilder._log.ErrorFormat("WmiConnectionBuilder.IsLocalAddress targetComputer:{0} exception:{1}", (object) targetComputer, (object) ex.ToString());
        throw;
      }
      return false;
    }

    internal static string GetServerNameAutoCorrectedForRDNS(
      string targetComputer,
      bool rDNSAutoCorrectedServerName)
    {
      string serverNameAutoCorrectedForRdns = targetComputer;
      try
      {
        // With the flag set, an IPv4 literal gets a trailing dot; host names, and every input when
        // the flag is off, come back unchanged.
        if (rDNSAutoCorrectedServerName && HostHelper.IsIpAddressV4(targetComputer))
          serverNameAutoCorrectedForRdns = targetComputer + ".";
      }
      catch (Exception ex)
      {
        WmiConnectionBuilder._log.ErrorFormat("WmiConnectionBuilder.GetServerNameAutoCorrectedForRDNS targetComputer:{0} exception:{1}", (object) targetComputer, (object) ex.ToString());
        throw;
      }
      return serverNameAutoCorrectedForRdns;
    }

    internal void OpenConnection(WmiConnection wmiConnection, WmiRequest wmiRequest)
    {
      if (wmiConnection == null)
        throw new ArgumentNullException(nameof (wmiConnection));
      try
      {
        // An already connected scope is reused as is, so calling this again costs nothing.
        if (wmiConnection.Scope.IsConnected)
          return;
        this.DoConnect(wmiConnection.Scope, wmiRequest);
        WmiConnectionBuilder._log.DebugFormat("WmiManager.OpenConnection Connected to Node:{0}", (object) wmiConnection.Scope.Path);
      }
      catch (WmiExceptionBase)
      {
        throw;
      }
      catch (Exception ex)
      {
        // Failures already translated pass through above; anything else is wrapped with the
        // UnspecifiedError number and the scope.
        throw new WmiConnectionException("WmiManager.OpenConnection", 4294967295U, ex, wmiConnection.Scope);
      }
    }

    internal WmiConnection OpenConnection(WmiRequest wmiRequest)
    {
      // The connection comes from the internal constructor, so the caller owns it and must dispose
      // it.
      WmiConnection wmiConnection = this.BuildConnection(wmiRequest.TargetComputer, wmiRequest.RootNamespace, wmiRequest.Credential, wmiRequest.AutoCorrectRDNSInconsistency, wmiRequest.AuthenticationLevel, wmiRequest.WmiAuthenticationMode);
      this.OpenConnection(wmiConnection, wmiRequest);
      return wmiConnection;
    }

    internal virtual WmiConnection BuildConnection(
      string targetComputer,
      string rootNamespace,
      NetworkCredential credentials,
      bool autoCorrectedServerAddress,
      AuthenticationLevel authentication,
      WMIAuthenticationMode wmiAuthenticationMode)
    {
      if (string.IsNullOrEmpty(targetComputer))
        throw new ArgumentNullException(nameof (targetComputer));
      if (string.IsNullOrEmpty(rootNamespace))
        throw new ArgumentNullException(nameof (rootNamespace));
      // Validation runs before any DNS lookup, so a bad namespace never reaches the network.
      if (WmiConnectionBuilder._invalidCharsRegex.IsMatch(rootNamespace))
        throw new WmiInvalidNamespaceException("Root namespace is invalid.", rootNamespace);
      ConnectionOptions connectionOptions = this.BuildConnectionOptions(targetComputer, rootNamespace, credentials, authentication);
      // Options are built from the raw target name, while the path uses the address that
      // WmiConnectionHelper derives for the authentication mode; credentials may be null here.
      ManagementPath managementPath = this.GetManagementPath(WmiConnectionHelper.GetTargetAddress(wmiAuthenticationMode, targetComputer, credentials?.Domain), rootNamespace, autoCorrectedServerAddress);
      return new WmiConnection(this.GetManagementScope(managementPath, connectionOptions));
    }

    internal virtual ConnectionOptions BuildConnectionOptions(
      string targetComputer,
      string rootNamespace,
      NetworkCredential credentials,
      AuthenticationLevel authentication)
    {
      ConnectionOptions connectionOptions = new ConnectionOptions();
      // For a local target the credentials are ignored and may be null. A remote target requires
      // them, and an empty user name leaves the options at their defaults.
      if (!WmiConnectionBuilder.IsLocalAddress(targetComputer))
      {
        if (credentials == null)
          throw new ArgumentNullException(nameof (credentials));
        if (credentials.UserName != string.Empty)
        {
          connectionOptions.Authentication = authentication;
          connectionOptions.Impersonation = ImpersonationLevel.Impersonate;
          connectionOptions.Password = credentials.Password;
          WmiConnectionHelper.AssignConnectionOptionsUsername(connectionOptions, credentials.UserName, targetComputer, credentials.Domain);
        }
      }
      return connectionOptions;
    }

    internal virtual ManagementPath GetManagementPath(
      string targetAddress,
      string rootNamespace,
      bool autoCorrectedServerAddress)
    {
      string targetComputer;
      // A local target becomes the default path's server, so the RDNS trailing-dot correction only
      // ever applies to remote targets.
      if (WmiConnectionBuilder.IsLocalAddress(targetAddress))
        targetComputer = ManagementPath.DefaultPath.Server;
      else
        targetComputer = WmiConnectionBuilder.GetServerNameAutoCorrectedForRDNS(targetAddress, autoCorrectedServerAddress);
      return new ManagementPath()
      {
        NamespacePath = rootNamespace,
        Server = targetComputer
      };
    }

    internal virtual ManagementScope GetManagementScope(ManagementPath path, ConnectionOptions co)
    {
      return new ManagementScope(path, co);
    }

    internal virtual void DoConnect(ManagementScope scope, WmiRequest wmiRequest)
    {
      try
      {
        using (WmiPerfCounters.Instance.MeasureConnectionAcquisitionTime())
        {
          // Retries counts extra attempts: with Retries = 2 the index runs 0, 1, 2, so there are
          // three connect attempts. The timing measure spans all of them, including the sleeps.
          for (int index = 0; index <= wmiRequest.Retries; ++index)
          {
            try
            {
              this.TryConnect(scope, wmiRequest);
              break;
            }
            catch
            {
              WmiConnectionBuilder._log.DebugFormat("WMI connection attempt to {0} failed. Attempt {1} of {2}", (object) scope.Path, (object) index, (object) wmiRequest.Retries);
              // Only the last failed attempt runs the diagnosis below; earlier ones just log and
              // wait.
              if (wmiRequest.Retries == index)
              {
                try
                {
                  // Parse throws for a host name, which sends the diagnosis into the catch below
                  // that only writes a debug line.
                  IPAddress targetComputerIP = IPAddress.Parse(wmiRequest.TargetComputer);
                  IPAddress ipAddress = ((IEnumerable<IPAddress>) Dns.GetHostEntry(scope.Path.Server).AddressList).FirstOrDefault<IPAddress>((Func<IPAddress, bool>) (ip => ip.AddressFamily == targetComputerIP.AddressFamily));
                  // Logs an error when the scope's server resolves to a different address of the
                  // same family than the requested IP.
                  if (ipAddress != null && !targetComputerIP.Equals((object) ipAddress))
                    WmiConnectionBuilder._log.ErrorFormat("WMI - Management scope’s IP address of target computer ({0}) and reverse looked up IP address ({1}) don't match. WMI library is trying to connect to {1} instead of {0}. Check reverse DNS record for {0} to fix it.", (object) scope.Path.Server, (object) ipAddress);
                }
                catch (Exception)
                {
                  WmiConnectionBuilder._log.Debug((object) "WMI - unable to resolve target computer host name or ip address.");
                }
                // Rethrows the original connect exception, not one from the diagnosis, so the
                // type-based mapping below sees it.
                throw;
              }
              // No pause follows the final attempt, because that attempt has already rethrown.
              Thread.Sleep(wmiRequest.RetryInterval);
            }
          }
        }
      }
      catch (System.Runtime.InteropServices.COMException ex)
      {
        WmiPerfCounters.Instance.IncrementTotalErrorCount();
        // The COM codes compared here each map to the exception type and message shown; any other
        // COM code becomes a WmiConnectionException. Every branch counts as a total error.
        if (ex.ErrorCode == -2147023174)
          throw new WmiHostNotRespondingException("The RPC server is unavailable", ex, scope);
        if (ex.ErrorCode == -2147418111)
          throw new WmiHostNotRespondingException("Call Was Rejected by Callee", ex, scope);
        if (ex.ErrorCode == -2147217405)
          throw new WmiSecurityException("Access denied by a provider", ex, scope);
        throw new WmiConnectionException(ex.Message, ex, scope);
      }
      catch (UnauthorizedAccessException ex)
      {
        WmiPerfCounters.Instance.IncrementAuthenticationErrorCount();
        // Access failures are counted as authentication errors rather than total errors, and carry
        // this fixed error number instead of a code taken from the exception.
        throw new WmiSecurityException(ex.Message, 2147942405U, (Exception) ex, scope);
      }
      catch (ManagementException ex)
      {
        WmiPerfCounters.Instance.IncrementTotalErrorCount();
        throw new WmiConnectionException(ex.Message, ex, scope);
      }
    }

    private void TryConnect(ManagementScope scope, WmiRequest wmiRequest)
    {
      try
      {
        scope.Connect();
      }
      catch
      {
        // Outside RDNS mode a failed connect simply propagates to the retry loop.
        if (wmiRequest.WmiAuthenticationMode != WMIAuthenticationMode.RDNS)
          throw;
        else
        {
          // In RDNS mode the path is rebuilt from the request's original target name and replaces
          // the scope's path for all later attempts. A second failure here propagates, so each
          // attempt can call Connect twice.
          scope.Path = this.GetManagementPath(wmiRequest.TargetComputer, wmiRequest.RootNamespace, wmiRequest.AutoCorrectRDNSInconsistency);
          scope.Connect();
        }
      }
    }
  }
}
