using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.Tests
{
    /// <summary>
    /// Stands where the database would: SELECTs read the tables given here (matched by the name after
    /// FROM), every other statement is recorded with its parameter values; scalars return new IDs.
    /// </summary>
    internal class FakeDatabase : ISqlHelper
    {
        public readonly Dictionary<string, DataTable> Tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
        public readonly List<Tuple<string, Dictionary<string, object>>> Written = new List<Tuple<string, Dictionary<string, object>>>();
        private int nextId = 100;

        public SqlCommand GetTextCommand(string commandText)
        {
            return new SqlCommand(commandText);
        }

        public IDataReader ExecuteReader(SqlCommand command)
        {
            DataTable table = Tables.FirstOrDefault(t => command.CommandText.Contains("FROM " + t.Key) || command.CommandText.Contains("FROM [dbo].[" + t.Key + "]")).Value;
            return (table ?? new DataTable()).CreateDataReader();
        }

        public int ExecuteNonQuery(SqlCommand command)
        {
            Record(command);
            return 1;
        }

        public object ExecuteScalar(SqlCommand command)
        {
            Record(command);
            return nextId++;
        }

        /// <summary>
        /// The parameter sets written by statements whose text contains the given words.
        /// </summary>
        public List<Dictionary<string, object>> Rows(string statement)
        {
            return Written.Where(w => w.Item1.Contains(statement)).Select(w => w.Item2).ToList();
        }

        private void Record(SqlCommand command)
        {
            Written.Add(Tuple.Create(command.CommandText, command.Parameters.Cast<SqlParameter>().ToDictionary(p => p.ParameterName, p => p.Value)));
        }
    }
}
