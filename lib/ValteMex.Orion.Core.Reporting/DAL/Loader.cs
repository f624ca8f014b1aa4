/*
 * Maps a report definition's root element to a Report by reading its Id, Title, Category and
 * Description attributes; the element itself is not kept in the Report.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace ValteMex.Orion.Core.Reporting.DAL
{
    /// <summary>
    /// Reads report definitions: &lt;Report Id="guid" Title="..." Category="..." Description="..."&gt;.
    /// </summary>
    public static class Loader
    {
        public static Report Deserialize(XElement definition)
        {
            if (definition.Name.LocalName != "Report" || definition.Attribute("Id") == null)
            {
                throw new InvalidDataException("A report definition must be a Report element with an Id.");
            }

            // Id is cast to Guid, which throws if the text is not a GUID; a missing Title,
            // Category or Description gives null.
            return new Report
            {
                ReportGuid = (Guid)definition.Attribute("Id"),
                Title = (string)definition.Attribute("Title"),
                Category = (string)definition.Attribute("Category"),
                Description = (string)definition.Attribute("Description")
            };
        }
    }
}
