// Stand-in for the Information Service (SWIS) server. It answers "SELECT columns FROM Entity [WHERE Column = 'value']"
// from an entity data file:
//   <Entities><Entity Name="Orion.Environment"><Row TimeZone="UTC" /></Entity></Entities>
// The answer is a data set in XML with a "Results" table and, when a named column is unknown, an "Errors" table.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ValteMex.InformationService;

namespace InformationServiceHost
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class InformationServiceStandIn : IInformationService
    {
        /// <summary>
        /// Only this single form is understood, so any other query, including one with JOIN, ORDER
        /// BY or TOP, ends in a fault, while SWQL accepts those.
        /// </summary>
        private static readonly Regex Select = new Regex(
            @"^\s*SELECT\s+(?<columns>.+?)\s+FROM\s+(?<entity>[\w\.]+)(\s+(AS\s+)?(?<alias>\w+))??(\s+WHERE\s+(?<where>[\w\.]+)\s*=\s*'?(?<value>[^']*)'?)?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly string dataFile;

        public InformationServiceStandIn(string dataFile)
        {
            this.dataFile = dataFile;
        }

        public byte[] Query(string query, QueryOptions queryOptions)
        {
            Match match = Select.Match(query);
            if (!match.Success)
                throw Fault("Unsupported query: " + query);

            XElement entity = XDocument.Load(dataFile).Root.Elements("Entity")
                .FirstOrDefault(e => string.Equals((string)e.Attribute("Name"), match.Groups["entity"].Value, StringComparison.OrdinalIgnoreCase));
            if (entity == null)
                throw Fault("Source entity [" + match.Groups["entity"].Value + "] not found");

            var rows = entity.Elements("Row").ToList();
            if (match.Groups["where"].Success)
            {
                string whereColumn = ColumnName(match.Groups["where"].Value);
                rows = rows.Where(r => (string)r.Attribute(whereColumn) == match.Groups["value"].Value).ToList();
            }

            var known = entity.Elements("Row").SelectMany(r => r.Attributes()).Select(a => a.Name.LocalName).Distinct().ToList();
            string columnList = match.Groups["columns"].Value.Trim();
            var columns = columnList == "*"
                ? known.Select(c => Tuple.Create(c, c)).ToList()
                : columnList.Split(',').Select(Column).ToList();

            var answer = new DataSet("QueryResult");
            DataTable results = answer.Tables.Add("Results");
            DataTable errors = new DataTable("Errors");
            errors.Columns.Add("ErrorType");
            errors.Columns.Add("Message");
            foreach (var column in columns)
            {
                if (known.Contains(column.Item1))
                    results.Columns.Add(column.Item2);
                else
                    errors.Rows.Add("InvalidColumn", "Column '" + column.Item1 + "' is not a property of " + match.Groups["entity"].Value);
            }
            foreach (XElement row in rows)
            {
                results.Rows.Add(columns.Where(c => known.Contains(c.Item1)).Select(c => (object)(string)row.Attribute(c.Item1) ?? DBNull.Value).ToArray());
            }
            if (errors.Rows.Count > 0)
                answer.Tables.Add(errors);

            using (var stream = new MemoryStream())
            {
                answer.WriteXml(stream, XmlWriteMode.WriteSchema);
                return stream.ToArray();
            }
        }

        private static Tuple<string, string> Column(string text)
        {
            var parts = Regex.Split(text.Trim(), @"\s+AS\s+", RegexOptions.IgnoreCase);
            string name = ColumnName(parts[0]);
            return Tuple.Create(name, parts.Length > 1 ? parts[1].Trim() : name);
        }

        private static string ColumnName(string text)
        {
            return text.Trim().Split('.').Last();
        }

        private static FaultException<InfoServiceFaultContract> Fault(string message)
        {
            var detail = new InfoServiceFaultContract();
            detail.SetFaultDetails(new InvalidOperationException(message));
            return new FaultException<InfoServiceFaultContract>(detail, message);
        }
    }
}
