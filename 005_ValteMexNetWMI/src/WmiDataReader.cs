/*
 * Runs the request's ObjectQuery on the connection's scope once, at construction, and then walks
 * the results. Read advances the enumerator and rebuilds two name and ordinal maps from that
 * object's properties; every ordinal getter turns an ordinal into a property name through these
 * maps and reads it from the current object. Failures from management, COM or access calls during
 * construction and Read come out as WmiResponseException. Dispose releases the connection copy,
 * enumerator, collection and searcher together.
 */
using ValteMex.Orion.Core.Common.WMI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Management;

namespace ValteMex.Net.WMI
{
  /// <summary>
  /// A forward-only reader over a query result. Ordinals follow the properties of the current row;
  /// typed getters convert its values.
  /// </summary>
  public class WmiDataReader : IDataReader, IDisposable, IDataRecord
  {
    /// <summary>
    /// Disposed along with the reader; WmiManager hands in a non-owning copy, so this never
    /// decrements the active-connection counter.
    /// </summary>
    private WmiConnection connection;
    private WmiRequest request;
    private ManagementObjectSearcher searcher;
    private ManagementObjectCollection collection;
    private ManagementObjectCollection.ManagementObjectEnumerator enumerator;
    private Dictionary<int, string> indexToNameMap;
    private Dictionary<string, int> nameToIndexMap;
    private bool disposed;

    /// <summary>
    /// The query runs here, so connection and query errors surface from the constructor, not from
    /// the first Read.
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
          // Both maps are filled from each row that Read moves to. Before the first row, FieldCount
          // is 0 and index lookups throw IndexOutOfRangeException.
          this.indexToNameMap = new Dictionary<int, string>();
          this.nameToIndexMap = new Dictionary<string, int>((IEqualityComparer<string>) StringComparer.OrdinalIgnoreCase);
        }
        // Counted only after the searcher, collection and enumerator were all created without an
        // exception.
        WmiPerfCounters.Instance.IncrementExecutedQueryCount();
      }
      catch (Exception ex)
      {
        // Untranslatable exceptions are rethrown with their original stack trace.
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
      DataTable schemaTable = new DataTable("SchemaTable");
      schemaTable.Columns.Add("ColumnName", typeof (string));
      schemaTable.Columns.Add("ColumnOrdinal", typeof (int));
      schemaTable.Columns.Add("DataType", typeof (Type));
      for (int i = 0; i < this.FieldCount; ++i)
        schemaTable.Rows.Add((object) this.GetName(i), (object) i, (object) this.GetFieldType(i));
      return schemaTable;
    }

    public bool Read()
    {
      try
      {
        using (WmiPerfCounters.Instance.MeasureQueryExecutionTime())
        {
          // Once the enumerator is exhausted, the maps keep the last row's fields.
          if (!this.enumerator.MoveNext())
            return false;
          this.FillFieldMaps();
          return true;
        }
      }
      catch (Exception ex)
      {
        WmiExceptionBase exceptionBase = this.TranslateToWmiException(ex);
        if (exceptionBase != null)
          throw exceptionBase;
        throw;
      }
    }

    private void FillFieldMaps()
    {
      // Cleared first, so a row with fewer properties leaves no stale ordinals from the previous
      // one.
      this.indexToNameMap.Clear();
      this.nameToIndexMap.Clear();
      foreach (PropertyData property in this.enumerator.Current.Properties)
      {
        // Ordinals follow property order: properties Name then Size give Name to 0 and Size to 1
        // in both maps, because Count is read before the index map grows.
        this.nameToIndexMap[property.Name] = this.indexToNameMap.Count;
        this.indexToNameMap[this.indexToNameMap.Count] = property.Name;
      }
    }

    public int RecordsAffected
    {
      get
      {
        // Reports the number of objects in the result collection, not rows changed by a command.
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
      // A second Dispose or Close does nothing.
      if (this.disposed)
        return;
      try
      {
        lock (this)
        {
          if (!disposing)
            return;
          // The connection is released first, then the enumerator, collection and searcher.
          this.connection.Dispose();
          this.enumerator.Dispose();
          this.collection.Dispose();
          this.searcher.Dispose();
        }
      }
      finally
      {
        // Set in finally, so even a Dispose that throws leaves the reader marked closed.
        this.disposed = true;
      }
    }

    public void Close()
    {
      this.Dispose();
    }

    public bool IsClosed
    {
      get
      {
        return this.disposed;
      }
    }

    public bool NextResult()
    {
      // A WMI query gives a single result set.
      return false;
    }

    public bool GetBoolean(int i)
    {
      // Convert turns a null property value into false here, and into 0 in the numeric getters, so
      // callers must check IsDBNull to tell null from a real value.
      return Convert.ToBoolean(this.GetValue(i));
    }

    public byte GetByte(int i)
    {
      return Convert.ToByte(this.GetValue(i));
    }

    public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
    {
      // The property value must be an array, otherwise the cast throws.
      return WmiDataReader.CopyArray((Array) this.GetValue(i), fieldOffset, (Array) buffer, bufferoffset, length);
    }

    public char GetChar(int i)
    {
      return Convert.ToChar(this.GetValue(i));
    }

    public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
    {
      return WmiDataReader.CopyArray((Array) this.GetString(i).ToCharArray(), fieldoffset, (Array) buffer, bufferoffset, length);
    }

    public IDataReader GetData(int i)
    {
      throw new NotSupportedException();
    }

    public DateTime GetDateTime(int i)
    {
      // WMI gives dates as DMTF strings.
      return ManagementDateTimeConverter.ToDateTime(this.GetString(i));
    }

    public Decimal GetDecimal(int i)
    {
      return Convert.ToDecimal(this.GetValue(i));
    }

    public double GetDouble(int i)
    {
      return Convert.ToDouble(this.GetValue(i));
    }

    public float GetFloat(int i)
    {
      return Convert.ToSingle(this.GetValue(i));
    }

    public Guid GetGuid(int i)
    {
      // The property value is read as a string and parsed as a GUID string.
      return new Guid(this.GetString(i));
    }

    public short GetInt16(int i)
    {
      return Convert.ToInt16(this.GetValue(i));
    }

    public int GetInt32(int i)
    {
      return Convert.ToInt32(this.GetValue(i));
    }

    public long GetInt64(int i)
    {
      return Convert.ToInt64(this.GetValue(i));
    }

    public string GetString(int i)
    {
      return Convert.ToString(this.GetValue(i));
    }

    public bool IsDBNull(int i)
    {
      // A property whose value is null counts as DB null.
      return this.GetValue(i) == null;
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
      // Reports the CIM type name of the property, which may differ from the runtime type given by
      // GetFieldType.
      return Enum.GetName(typeof (CimType), (object) this.enumerator.Current.Properties[this.indexToNameMap[i]].Type);
    }

    public Type GetFieldType(int i)
    {
      object obj = this.GetValue(i);
      // Taken from the current row's value, so a null value reports object and the result can
      // change from row to row.
      return obj == null ? typeof (object) : obj.GetType();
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

    public object GetValue(int i)
    {
      // An unknown ordinal throws IndexOutOfRangeException from GetName before any WMI call.
      return this.enumerator.Current.GetPropertyValue(this.GetName(i));
    }

    public int GetValues(object[] values)
    {
      if (values == null)
        throw new ArgumentNullException(nameof (values));
      int index;
      // Fills every slot of values, so the array must not be longer than FieldCount, or GetName
      // throws for the first extra ordinal.
      for (index = 0; index < values.Length; ++index)
        values[index] = this[index];
      return index;
    }

    public object this[string name]
    {
      get
      {
        // Bypasses the name map and asks the current object directly, so names not in the maps are
        // not checked here first.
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

    /// <summary>
    /// Copies part of a field's array into the buffer; a null buffer asks for the field's length.
    /// </summary>
    private static long CopyArray(Array source, long sourceOffset, Array buffer, int bufferOffset, int length)
    {
      if (buffer == null)
        return (long) source.Length;
      // With a source of 10 elements, offset 4 and length 8, min(8, 6) copies 6; with offset 12
      // the difference is -2 and Max clamps the count to 0.
      long count = Math.Max(0L, Math.Min((long) length, (long) source.Length - sourceOffset));
      Array.Copy(source, sourceOffset, buffer, (long) bufferOffset, count);
      return count;
    }

    private WmiExceptionBase TranslateToWmiException(Exception ex)
    {
      if (ex is ManagementException)
        return (WmiExceptionBase) new WmiResponseException(ex.Message, (ManagementException) ex, this.connection.Scope);
      if (ex is System.Runtime.InteropServices.COMException)
        return (WmiExceptionBase) new WmiResponseException(ex.Message, (System.Runtime.InteropServices.COMException) ex, this.connection.Scope);
      // Access errors carry the UnspecifiedError number; other exception types give null, which
      // tells the caller to rethrow the original.
      return ex is UnauthorizedAccessException ? (WmiExceptionBase) new WmiResponseException(ex.Message, 4294967295U, ex, this.connection.Scope) : (WmiExceptionBase) null;
    }
  }
}
