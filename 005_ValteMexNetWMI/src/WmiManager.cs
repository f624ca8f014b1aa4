/*
 * Public entry point that opens WMI connections through WmiConnectionBuilder and returns readers
 * over query results. Each Query overload connects if needed and then gives the reader a
 * non-owning shallow copy of the connection. Exceptions that are already WmiExceptionBase pass
 * through untouched; any others are logged with the request and rethrown.
 */
using ValteMex.Logging;
using System;
using System.Data;
using System.Management;
using System.Text.RegularExpressions;

namespace ValteMex.Net.WMI
{
  public class WmiManager : IWmiManager
  {
    private static readonly Regex invalidCharsRegex = new Regex("[^\\w\\\\]", RegexOptions.Compiled | RegexOptions.Singleline);
    private static readonly Log log = new Log();
    private readonly WmiConnectionBuilder connectionBuilder;

    public WmiManager()
    {
      this.connectionBuilder = new WmiConnectionBuilder();
    }

    public WmiConnection OpenConnection(WmiRequest request)
    {
      return this.connectionBuilder.OpenConnection(request);
    }

    public IDataReader Query(WmiRequest request)
    {
      try
      {
        // The using disposes the owning connection once the reader exists, which decrements the
        // active-connection counter while the reader keeps working on the shared scope through its
        // copy.
        using (WmiConnection wmiConnection = this.OpenConnection(request))
          return (IDataReader) new WmiDataReader(wmiConnection.GetShallowCopy(), request);
      }
      catch (WmiExceptionBase)
      {
        throw;
      }
      catch (Exception ex)
      {
        WmiManager.log.ErrorFormat("WmiManager.Query request:{0} exception:{1}", (object) request.ToString(), (object) ex.ToString());
        throw;
      }
    }

    public IDataReader Query(WmiRequest request, WmiConnection wmiCon)
    {
      try
      {
        // The caller keeps ownership of wmiCon; it is connected only if needed and never disposed
        // here.
        this.connectionBuilder.OpenConnection(wmiCon, request);
        return (IDataReader) new WmiDataReader(wmiCon.GetShallowCopy(), request);
      }
      catch (WmiExceptionBase)
      {
        throw;
      }
      catch (Exception ex)
      {
        WmiManager.log.ErrorFormat("WmiManager.Query request:{0} exception:{1}", (object) request.ToString(), (object) ex.ToString());
        throw;
      }
    }

    public TDataReader Query<TDataReader>(WmiRequest request)
    {
      try
      {
        // TDataReader needs a public constructor taking (WmiConnection, WmiRequest). An exception
        // thrown inside that constructor arrives wrapped in TargetInvocationException, so it is
        // logged and rethrown by the general catch.
        using (WmiConnection wmiConnection = this.OpenConnection(request))
          return (TDataReader) Activator.CreateInstance(typeof (TDataReader), (object) wmiConnection.GetShallowCopy(), (object) request);
      }
      catch (WmiExceptionBase)
      {
        throw;
      }
      catch (Exception ex)
      {
        WmiManager.log.ErrorFormat("WmiManager.Query request:{0} exception:{1}", (object) request.ToString(), (object) ex.ToString());
        throw;
      }
    }

    public TDataReader Query<TDataReader>(WmiRequest request, WmiConnection wmiCon)
    {
      try
      {
        this.connectionBuilder.OpenConnection(wmiCon, request);
        return (TDataReader) Activator.CreateInstance(typeof (TDataReader), (object) wmiCon.GetShallowCopy(), (object) request);
      }
      catch (WmiExceptionBase)
      {
        throw;
      }
      catch (Exception ex)
      {
        WmiManager.log.ErrorFormat("WmiManager.Query request:{0} exception:{1}", (object) request.ToString(), (object) ex.ToString());
        throw;
      }
    }
  }
}
