using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Runs the element's text as a query whose rows each hold a file: the first column is the
    /// file name, the second its content (text or bytes). Each file is stored in the archive
    /// folder OutputFile.
    /// </summary>
    class DatabaseQueryIntoFileTask : DatabaseQueryTask
    {
        public DatabaseQueryIntoFileTask(XmlNode node)
            : base(node)
        {
        }

        protected override void Store(DataTable data, ZipOutputStream zipStream)
        {
            foreach (DataRow row in data.Rows)
            {
                if (row.IsNull(0) || row.IsNull(1))
                    continue;

                byte[] content = row[1] as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(row[1]));
                AddStreamToZip(new MemoryStream(content), Path.Combine(OutputFile, Path.GetFileName(Convert.ToString(row[0]))), zipStream);
            }
        }
    }
}
