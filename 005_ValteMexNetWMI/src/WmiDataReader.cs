using ValteMex.Orion.Core.Common.WMI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Management;

namespace ValteMex.Net.WMI
{
  /// <summary>
  /// A forward-only reader over a query result. Only name- and value-based accessors work; typed
  /// getters throw.
  /// </summary>
  public class WmiDataReader : IDataReader, IDisposable, IDataRecord
  {
    private WmiConnection connection;
    private WmiRequest request;
    private ManagementObjectSearcher searcher;
    private ManagementObjectCollection collection;
    private ManagementObjectCollection.ManagementObjectEnumerator enumerator;
    private Dictionary<int, string> indexToNameMap;
    private Dictionary<string, int> nameToIndexMap;
    private bool disposed;

    /// <summary>
    /// The query runs in the constructor, so construction can throw a translated exception. The
    /// reader takes ownership of the connection it is given.
    /// </summary>
    internal WmiDataReader(WmiConnection connection, WmiRequest request)
    {
      this.connection = connection;
      this.request = request;
      this.GetDataFromWmi();
    }

    private void GetDataFromWmi()
    {
      try
      {
        Stopwatch stopwatch = Stopwatch.StartNew();
        using (WmiPerfCounters.Instance.MeasureQueryExecutionTime())
        {
          this.searcher = new ManagementObjectSearcher(this.connection.Scope, this.request.ObjectQuery, this.request.EnumerationOptions);
          this.collection = this.searcher.Get();
          this.enumerator = this.collection.GetEnumerator();
          // Both maps start empty and nothing here fills them. Until they are filled, FieldCount
          // is 0 and index lookups throw IndexOutOfRangeException.
          this.indexToNameMap = new Dictionary<int, string>();
          this.nameToIndexMap = new Dictionary<string, int>();
        }
        WmiPerfCounters.Instance.IncrementExecutedQueryCount();
      }
      catch (Exception ex)
      {
        // Known failure types become response exceptions. Others are rethrown with their original
        // stack.
        WmiExceptionBase exceptionBase = this.TranslateToWmiException(ex);
        if (exceptionBase != null)
          throw exceptionBase;
        throw;
      }
    }

    public int Depth
    {
      get
      {
        return 0;
      }
    }

    public DataTable GetSchemaTable()
    {
      throw new NotImplementedException();
    }

    public bool Read()
    {
      try
      {
        // Advancing the enumerator may fetch more results, so its time is counted as query
        // execution time too.
        using (WmiPerfCounters.Instance.MeasureQueryExecutionTime())
          return this.enumerator.MoveNext();
      }
      catch (Exception ex)
      {
        WmiExceptionBase exceptionBase = this.TranslateToWmiException(ex);
        if (exceptionBase != null)
          throw exceptionBase;
        throw;
      }
    }

    public int RecordsAffected
    {
      get
      {
        // Count may enumerate the whole collection.
        return this.collection.Count;
      }
    }

    public virtual void Dispose()
    {
      this.DoDispose(true);
      GC.SuppressFinalize(this);
    }

    private void DoDispose(bool disposing)
    {
      if (this.disposed)
        return;
      // The disposed flag is set in finally, so a failure part-way through disposal is not retried
      // and remaining members stay undisposed.
      try
      {
        lock (this)
        {
          if (!disposing)
            return;
          // This disposes the shallow copy given at construction, which never decrements the
          // active connection counter.
          this.connection.Dispose();
          this.enumerator.Dispose();
          this.collection.Dispose();
          this.searcher.Dispose();
        }
      }
      finally
      {
        this.disposed = true;
      }
    }

    public void Close()
    {
      throw new NotImplementedException();
    }

    public bool IsClosed
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public bool NextResult()
    {
      throw new NotImplementedException();
    }

    public bool GetBoolean(int i)
    {
      throw new NotImplementedException();
    }

    public byte GetByte(int i)
    {
      throw new NotImplementedException();
    }

    public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
    {
      throw new NotImplementedException();
    }

    public char GetChar(int i)
    {
      throw new NotImplementedException();
    }

    public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
    {
      throw new NotImplementedException();
    }

    public IDataReader GetData(int i)
    {
      throw new NotImplementedException();
    }

    public DateTime GetDateTime(int i)
    {
      throw new NotImplementedException();
    }

    public Decimal GetDecimal(int i)
    {
      throw new NotImplementedException();
    }

    public double GetDouble(int i)
    {
      throw new NotImplementedException();
    }

    public float GetFloat(int i)
    {
      throw new NotImplementedException();
    }

    public Guid GetGuid(int i)
    {
      throw new NotImplementedException();
    }

    public short GetInt16(int i)
    {
      throw new NotImplementedException();
    }

    public int GetInt32(int i)
    {
      throw new NotImplementedException();
    }

    public long GetInt64(int i)
    {
      throw new NotImplementedException();
    }

    public string GetString(int i)
    {
      return Convert.ToString(this.GetValue(i));
    }

    public bool IsDBNull(int i)
    {
      throw new NotImplementedException();
    }

    public int FieldCount
    {
      get
      {
        return this.indexToNameMap.Count;
      }
    }

    public string GetDataTypeName(int i)
    {
      if (!this.indexToNameMap.ContainsKey(i))
        throw new IndexOutOfRangeException();
      // The current row's property type is reported as a CimType name, such as "String".
      return Enum.GetName(typeof (CimType), (object) this.enumerator.Current.Properties[this.indexToNameMap[i]].Type);
    }

    public Type GetFieldType(int i)
    {
      throw new NotImplementedException();
    }

    public string GetName(int i)
    {
      if (!this.indexToNameMap.ContainsKey(i))
        throw new IndexOutOfRangeException();
      return this.indexToNameMap[i];
    }

    public int GetOrdinal(string name)
    {
      if (!this.nameToIndexMap.ContainsKey(name))
        throw new IndexOutOfRangeException();
      return this.nameToIndexMap[name];
    }

    /// <summary>
    /// Requires Read to have returned true, because it reads from the current row.
    /// </summary>
    public object GetValue(int i)
    {
      return this.enumerator.Current.GetPropertyValue(this.GetName(i));
    }

    public int GetValues(object[] values)
    {
      if (values == null)
        throw new ArgumentNullException(nameof (values));
      int index;
      // This fills every slot of values rather than stopping at FieldCount, so a larger array
      // throws on the first unmapped index.
      for (index = 0; index < values.Length; ++index)
        values[index] = this[index];
      return index;
    }

    public object this[string name]
    {
      get
      {
        // Name access bypasses the maps and reads the property directly from the current row.
        return this.enumerator.Current.GetPropertyValue(name);
      }
    }

    public object this[int i]
    {
      get
      {
        return this.GetValue(i);
      }
    }

    private WmiExceptionBase TranslateToWmiException(Exception ex)
    {
      if (ex is ManagementException)
        return (WmiExceptionBase) new WmiResponseException(ex.Message, (ManagementException) ex, this.connection.Scope);
      if (ex is System.Runtime.InteropServices.COMException)
        return (WmiExceptionBase) new WmiResponseException(ex.Message, (System.Runtime.InteropServices.COMException) ex, this.connection.Scope);
      // Any unrecognized exception type returns null, so the caller rethrows the original.
      return ex is UnauthorizedAccessException ? (WmiExceptionBase) new WmiResponseException(ex.Message, 4294967295U, ex, this.connection.Scope) : (WmiExceptionBase) null;
    }
  }
}
