using System;
using System.Management;
using System.Net;
using System.Net.Sockets;
using ValteMex.Orion.Core.Common.Enums;

namespace ValteMex.Orion.Core.Common.WMI
{
  /// <summary>
  /// Works out the address and the user name that a WMI connection to a node is made with.
  /// </summary>
  public static class WmiConnectionHelper
  {
    /// <summary>
    /// In RDNS mode the target is addressed by its reverse DNS name, completed with the domain when the name has none;
    /// otherwise, or when the lookup fails, as given.
    /// </summary>
    public static string GetTargetAddress(WMIAuthenticationMode wmiAuthenticationMode, string targetComputer, string domain)
    {
      if (wmiAuthenticationMode != WMIAuthenticationMode.RDNS)
        return targetComputer;
      try
      {
        string hostName = Dns.GetHostEntry(targetComputer).HostName;
        return hostName.Contains(".") || string.IsNullOrEmpty(domain) ? hostName : hostName + "." + domain;
      }
      catch (SocketException)
      {
        return targetComputer;
      }
    }

    /// <summary>
    /// A user name that names its domain (DOMAIN\user or user@domain) is used as it is; otherwise the domain, when
    /// there is one, is put in front of it.
    /// </summary>
    public static void AssignConnectionOptionsUsername(ConnectionOptions connectionOptions, string userName, string targetComputer, string domain)
    {
      if (string.IsNullOrEmpty(domain) || userName.Contains("\\") || userName.Contains("@"))
        connectionOptions.Username = userName;
      else
        connectionOptions.Username = domain + "\\" + userName;
    }
  }
}
