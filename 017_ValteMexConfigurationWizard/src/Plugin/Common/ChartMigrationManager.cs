/*
 * Moves chart resources stored in the database from old resource files to new ones, driven by an
 * XML conversion file. ReadFileAndProcessConversions loads the file, skips it if its documentKey
 * setting already reads "converted", runs ProcessConversions and only then marks the key.
 * ProcessConversions reads each chartdata element and finds the matching Resources rows. For each
 * row it rewrites the properties through ConvertOldResourcePropertiesToNew and then switches the
 * resource file. That rewrite builds a fresh property list from the old rows, deletes all of the
 * old rows, and inserts the new list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.Orion.Web.Charting;
using ValteMex.Orion.Web.Charting.v2;
using ValteMex.Orion.Web.DAL;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public class ChartMigrationManager
    {
        /// <summary>
        /// In-memory name/value pair matching one ResourceProperties row; the DataRow constructor
        /// converts both columns with ToString, so a DBNull value becomes an empty string.
        /// </summary>
        private class ResourceProperty
        {
            public string PropertyName { get; set; }
            public string PropertyValue { get; set; }

            public ResourceProperty(){}

            public ResourceProperty(DataRow prop)
            {
                this.PropertyName = prop["PropertyName"].ToString();
                this.PropertyValue = prop["PropertyValue"].ToString();
            }
        }

        /// <summary>
        /// The path is built by plain concatenation, so fileLocation must end with a separator:
        /// "charts/" plus "a.xml" gives "charts/a.xml", but "charts" gives "chartsa.xml".
        /// </summary>
        public void MigrateChartFile(string fileLocation, string fileName)
        {
            string chart = fileLocation + fileName;
            ReadFileAndProcessConversions(chart);
        }

        /// <summary>
        /// Shared static logger; the three constants below are the values a resource gets when it
        /// has no old Period property.
        /// </summary>
        static readonly Log log = new Log();
        /// <summary>
        /// Also the fallback of ConvertOldPeriodValueToNewZoomValue for any period text it does not
        /// recognise.
        /// </summary>
        private const string defaultInitialZoom = "today";
        private const int defaultDateSpan = 1;
        /// <summary>
        /// Also replaces a converted SampleSize that comes out as 0.
        /// </summary>
        private const int defaultSampleSize = 30;

        /// <summary>
        /// Every chartdata element must carry all four attributes, because a missing one makes
        /// .Value throw. Each child property element maps its name to its default attribute, or to
        /// null when there is none. ToDictionary throws if two property elements share a name. The
        /// query is lazy and only runs when the foreach enumerates it.
        /// </summary>
        private void ProcessConversions(XDocument document)
        {
            var chartsList = from item in document.Root.Descendants("chartdata")
                select
                    new
                        {
                            oldResourceFile = item.Attribute("old-resourcefile").Value,
                            newResourceFile = item.Attribute("new-resourcefile").Value,
                            oldChartName = item.Attribute("old-chartname").Value,
                            newChartName = item.Attribute("new-chartname").Value,
                            copyProperties = item.Elements("property").Select(x => new { Name = x.Attribute("name").Value, Default = x.Attribute("default") != null ? x.Attribute("default").Value : null }).ToDictionary(x => x.Name, x => x.Default)
                        };

            foreach (var chart in chartsList)
            {
                log.InfoFormat("Processing conversion from {0}:{1} to {2}:{3}", chart.oldResourceFile, chart.oldChartName, chart.newResourceFile, chart.newChartName);
                // An empty old-chartname matches every resource on the old file, whatever its
                // ChartName.
                DataTable resources = GetResourcesBasedOnResourceFileAndChartName(chart.oldResourceFile, chart.oldChartName);
                if (resources != null && resources.Rows != null)
                {
                    // Properties are rewritten before the resource file is switched; if the
                    // property rewrite fails, the resource still points at the old file, so a rerun
                    // finds it again.
                    foreach (DataRow row in resources.Rows)
                    {
                        // ResourceID is read through its string form and then converted to int.
                        int resourceId = Convert.ToInt32(row["ResourceID"].ToString());
                        ConvertOldResourcePropertiesToNew(resourceId, chart.newChartName, chart.copyProperties);
                        SetResourceFile(resourceId, chart.newResourceFile);
                    }
                }
            }
        }

        /// <summary>
        /// A web setting keyed by the document's documentKey makes the migration run once per file;
        /// "-1" is only the fallback when the setting is absent. The key is written after
        /// ProcessConversions returns, so an exception leaves it unset and the whole file is
        /// processed again on the next run.
        /// </summary>
        private void ReadFileAndProcessConversions(string filePath)
        {
            log.InfoFormat("Loading Chart Conversion file {0}", filePath);
            XDocument document = new XDocument();
            // The XML is loaded while the scope returned by LocaleThreadState.EnsurePrimaryLocale
            // is active; the scope is disposed right after the load.
            using (LocaleThreadState.EnsurePrimaryLocale())
            {
                document = TokenSubstitution.LoadXDoc(filePath);
            }
            // The root element must have a documentKey attribute, or .Value throws before any
            // conversion runs.
            string key = document.Root.Attribute("documentKey").Value;

            if (WebSettingsDAL.Get(key, "-1") == "converted")
            {
                log.InfoFormat("Migration File Already Processed.  Skipping chart migration file {0}.", key);
                return;
            }
            ProcessConversions(document);
            WebSettingsDAL.SetValue(key, "converted");
        }

        /// <summary>
        /// The dictionary ignores case, so the later lookups such as "Period" match a stored
        /// "period". Two rows whose names differ only in case make Add throw an ArgumentException.
        /// </summary>
        private Dictionary<string,ResourceProperty> GetOldResourceProperties(int resourceID)
        {
            DataTable properties = GetResourceProperties(resourceID);
            var oldPropertiesDictionary = new Dictionary<string, ResourceProperty>(StringComparer.OrdinalIgnoreCase);
            if (properties != null && properties.Rows != null)
            {
                foreach (DataRow row in properties.Rows)
                {
                    ResourceProperty property = new ResourceProperty(row);
                    oldPropertiesDictionary.Add(property.PropertyName, property);
                }
            }
            return oldPropertiesDictionary;
        }

        /// <summary>
        /// Acts only on text of the form "a~b" with exactly one tilde where both sides parse as
        /// long. The numbers are used as DateTime ticks, so "100~200" sets isCustom and gives a
        /// start of 100 ticks and an end of 200 ticks. Any other text, "Today" for example, leaves
        /// all four arguments unchanged, and periodName itself is never modified. periodName must
        /// not be null, because Contains would throw.
        /// </summary>
        public static void PeriodsParse(ref string periodName, ref DateTime periodStart, ref DateTime periodEnd, ref bool isCustom)
        {
            if (periodName.Contains("~") && periodName.Split('~').Length == 2)
            {
                string friendlystrFrom = periodName.Split('~')[0];
                string friendlystrTo = periodName.Split('~')[1];
                long xxxInMSFrom = 0, xxxInMSTo = 0;
                    if (long.TryParse(friendlystrFrom, out xxxInMSFrom) && long.TryParse(friendlystrTo, out xxxInMSTo))
                    {
                        isCustom = true;
                        periodStart = new DateTime(xxxInMSFrom);
                        periodEnd = new DateTime(xxxInMSTo);
                    }
                }
        }

        /// <summary>
        /// Builds the complete new property set for one resource. ChartName and
        /// Calculate95thPercentile always come first. Each old property that is mapped is removed
        /// from the dictionary, so the later copy steps cannot carry it over a second time. The old
        /// rows are deleted only after the whole list is built.
        /// </summary>
        private void ConvertOldResourcePropertiesToNew(int resourceID, string newChartName, Dictionary<string, string> copyProperties)
        {
            log.InfoFormat("Converting Old Resource properity values to new Resource properties for resourceID {0}", resourceID);
            var newProperties = new List<ResourceProperty>();

            // ChartName = new_name
            ResourceProperty chartName = new ResourceProperty() { PropertyName = "ChartName", PropertyValue = newChartName };
            // Calculate95thPercentile = true
            ResourceProperty calculate95 = new ResourceProperty() { PropertyName = "Calculate95thPercentile", PropertyValue = "1" };
            newProperties.Add(chartName);
            newProperties.Add(calculate95);

            var oldPropertiesDictionary = GetOldResourceProperties(resourceID);

            // "(none)" is used only in the log message when the resource has no Period property.
            string period = "(none)";

            int dateSpan = defaultDateSpan;
            string initialZoom = defaultInitialZoom;
            int sampleSize = defaultSampleSize;

            if (oldPropertiesDictionary.Keys.Contains("Period"))
            {
                period = oldPropertiesDictionary["Period"].PropertyValue;
     
                DateTime oldPeriodFrom = DateTime.MinValue, oldPeriodTo = DateTime.MinValue;
                bool isCustom = false;
                PeriodsParse(ref period, ref oldPeriodFrom, ref oldPeriodTo, ref isCustom);
                
                if (isCustom)
                {
                    // A custom range takes its span from
                    // ChartResourceSettings.CustomChartDateSpan, and int.Parse throws if that
                    // value is not numeric. The exact bounds are kept as DateFromUtc and
                    // DateToUtc.
                    dateSpan = int.Parse(ChartResourceSettings.CustomChartDateSpan);
                    ResourceProperty dateFrom = new ResourceProperty() { PropertyName = "DateFromUtc", PropertyValue = DatabaseFunctions.ToISO860DateTimeString(oldPeriodFrom)};
                    ResourceProperty dateTo = new ResourceProperty() { PropertyName = "DateToUtc", PropertyValue = DatabaseFunctions.ToISO860DateTimeString(oldPeriodTo) };
                    newProperties.Add(dateFrom);
                    newProperties.Add(dateTo);
                }
                else
                {
                    dateSpan = ConvertValueToChartDateSpanFormat(period);
                }

                // "(none) set to default "today"
                initialZoom = ConvertOldPeriodValueToNewZoomValue(period);

                // Sample size is based on initial zoom - for 3M get 60, for 12M get 360 - for today get 30
                sampleSize = SampleSizeBasedOnInitialZoom(initialZoom);
                // Removed so the "*" copy step cannot add the old Period to the new set.
                oldPropertiesDictionary.Remove("Period");
            }

            log.InfoFormat("Converting Old Period {0} to new ChartDateSpan {1} and ChartInitialZoom {2}", period, dateSpan.ToString(), initialZoom);
            ResourceProperty chartDaysSpan = new ResourceProperty() { PropertyName = "ChartDateSpan", PropertyValue = dateSpan.ToString() };
            ResourceProperty zoom = new ResourceProperty() { PropertyName = "ChartInitialZoom", PropertyValue = initialZoom };
            newProperties.Add(chartDaysSpan);
            newProperties.Add(zoom);

            // An old SampleSize overrides the value derived from the zoom. A plain number such as
            // "60" is used as it is. Other text is converted to minutes by
            // Periods.ConvertIntervalToMinutes; the failed TryParse has already set sampleSize to
            // 0 before that call overwrites it.
            if (oldPropertiesDictionary.Keys.Contains("SampleSize"))
            {
                if (!int.TryParse(oldPropertiesDictionary["SampleSize"].PropertyValue, out sampleSize))
                {
                    sampleSize = Periods.ConvertIntervalToMinutes(oldPropertiesDictionary["SampleSize"].PropertyValue);
                }
                
                // Catches a literal "0" as well as interval text that converts to 0 minutes;
                // either becomes 30.
                if (sampleSize == 0)
                {
                    sampleSize = defaultSampleSize;
                   log.InfoFormat("WARNING: SampleSize was after conversion 0. Using default value {0}.", sampleSize);
                }
                
                log.InfoFormat("Converting Old SampleSize {0} to new SampleSize {1}", oldPropertiesDictionary["SampleSize"].PropertyValue, sampleSize);
                oldPropertiesDictionary.Remove("SampleSize");
            }
            log.InfoFormat("New SampleSize is {0}", sampleSize);
            ResourceProperty samSize = new ResourceProperty() { PropertyName = "SampleSize", PropertyValue = sampleSize.ToString() };
            newProperties.Add(samSize);

            // Only the exact text "1" gives CalculateTrendLine "1"; every other value, including
            // "true", gives "0".
            if (oldPropertiesDictionary.Keys.Contains("ShowTrend"))
            {
                var ctlBool = oldPropertiesDictionary["ShowTrend"].PropertyValue == "1";
                var ctlBoolInt = Convert.ToInt32(ctlBool);
                log.InfoFormat("Converting Old ShowTrend {0} to new CalculateTrendLine {1}", ctlBool.ToString(), ctlBoolInt);
                ResourceProperty calcTrend = new ResourceProperty() { PropertyName = "CalculateTrendLine", PropertyValue = ctlBoolInt.ToString()};
                newProperties.Add(calcTrend);
                oldPropertiesDictionary.Remove("ShowTrend");
            }

            // SubTitle and SubTitle2 merge into one ChartSubTitle joined by "<br/>": "A" and "B"
            // give "A<br/>B", and SubTitle2 "B" alone gives "B". If both are missing or empty, no
            // ChartSubTitle is written.
            string chartSubTitle = string.Empty;
            if (oldPropertiesDictionary.Keys.Contains("SubTitle"))
            {
                chartSubTitle = oldPropertiesDictionary["SubTitle"].PropertyValue;
                oldPropertiesDictionary.Remove("SubTitle");
            }

            if (oldPropertiesDictionary.Keys.Contains("SubTitle2"))
            {
                chartSubTitle = string.IsNullOrEmpty(chartSubTitle)
                    ? oldPropertiesDictionary["SubTitle2"].PropertyValue
                    : chartSubTitle + "<br/>" + oldPropertiesDictionary["SubTitle2"].PropertyValue;
                oldPropertiesDictionary.Remove("SubTitle2");
            }
            
            if (!String.IsNullOrEmpty(chartSubTitle))
            {
                log.InfoFormat("Converting Old SubTitle to new ChartSubTitle {0}", chartSubTitle);
                ResourceProperty subTitle = new ResourceProperty() { PropertyName = "ChartSubTitle", PropertyValue = chartSubTitle };
                newProperties.Add(subTitle);
            }

            // A blank or whitespace-only title is still removed, but it produces neither
            // ChartTitle nor ShowTitle.
            if (oldPropertiesDictionary.Keys.Contains("Title"))
            {
                string old_Title = oldPropertiesDictionary["Title"].PropertyValue;
                if (string.IsNullOrWhiteSpace(old_Title) == false)
                {
                    log.InfoFormat("Converting Old Title {0} to new ChartTitle {1}", oldPropertiesDictionary["Title"].PropertyValue, old_Title);
                    ResourceProperty title = new ResourceProperty() { PropertyName = "ChartTitle", PropertyValue = old_Title };
                    ResourceProperty showTitle = new ResourceProperty() { PropertyName = "ShowTitle", PropertyValue = "1" };
                    newProperties.Add(title);
                    newProperties.Add(showTitle);
                }
                oldPropertiesDictionary.Remove("Title");
            }

            // Same rule as ShowTrend: only "1" becomes "1", and anything else becomes "0".
            if (oldPropertiesDictionary.Keys.Contains("AutoHide"))
            {
                var ctlBool = oldPropertiesDictionary["AutoHide"].PropertyValue == "1";
                var ctlBoolInt = Convert.ToInt32(ctlBool);
                log.InfoFormat("Converting Old AutoHide {0} to new AutoHide {1}", ctlBool.ToString(), ctlBoolInt);
                ResourceProperty autohide = new ResourceProperty() { PropertyName = "AutoHide", PropertyValue = ctlBoolInt.ToString() };
                newProperties.Add(autohide);
                oldPropertiesDictionary.Remove("AutoHide");
            }

            // The value is compared with the enum member names of ChartAggregation. OnlySum gives
            // CalculateSum "1" and NumberOfSeriesToShow "0", and AlsoSum gives CalculateSum "1"
            // only. Any other value is dropped without a new property.
            if (oldPropertiesDictionary.Keys.Contains("ShowSum"))
            {
                if (oldPropertiesDictionary["ShowSum"].PropertyValue == ChartAggregation.OnlySum.ToString())
                {
                    var ctlBool = "1";
                    var ctlNumSer = "0";
                    log.InfoFormat("Converting Old ShowSum OnlySum to new CalculateSum {0} and NumberOfSeriesToShow {1}", ctlBool, ctlNumSer);
                    ResourceProperty calculateSum = new ResourceProperty() { PropertyName = "CalculateSum", PropertyValue = ctlBool };
                    newProperties.Add(calculateSum);
                    ResourceProperty showTop = new ResourceProperty() { PropertyName = "NumberOfSeriesToShow", PropertyValue = ctlNumSer };
                    newProperties.Add(showTop);
                }
                if (oldPropertiesDictionary["ShowSum"].PropertyValue == ChartAggregation.AlsoSum.ToString())
                {
                    var ctlBool = "1";
                    log.InfoFormat("Converting Old ShowSum AlsoSum to new CalculateSum {0}", ctlBool);
                    ResourceProperty calculateSum = new ResourceProperty() { PropertyName = "CalculateSum", PropertyValue = ctlBool };
                    newProperties.Add(calculateSum);
                }
                oldPropertiesDictionary.Remove("ShowSum");
            }

            // Names the conversion above already produced are skipped, ignoring case, so a
            // property listed in the XML cannot override a mapped one. Otherwise the old value
            // wins over the XML default. When the resource lacks the property and the default is
            // null, nothing is added. A "*" entry passes through this loop too, like any other
            // name.
            foreach (KeyValuePair<string, string> copyProperty in copyProperties.Where(x => !newProperties.Any(np => np.PropertyName.Equals(x.Key, StringComparison.OrdinalIgnoreCase))))
            {
                if (oldPropertiesDictionary.ContainsKey(copyProperty.Key))
                {
                    // should copy
                    newProperties.Add(new ResourceProperty() { PropertyName = copyProperty.Key, PropertyValue = oldPropertiesDictionary[copyProperty.Key].PropertyValue });
                    oldPropertiesDictionary.Remove(copyProperty.Key);
                }
                else
                {
                    if (copyProperty.Value != null)
                        newProperties.Add(new ResourceProperty() { PropertyName = copyProperty.Key, PropertyValue = copyProperty.Value });
                }
            }

            // "*" then copies every remaining old property whose name is not yet in the new list,
            // ignoring case.
            if (copyProperties.ContainsKey("*"))
            {
                // copy all others
                newProperties.AddRange(oldPropertiesDictionary.Where(c => !newProperties.Any(x => x.PropertyName.Equals(c.Value.PropertyName, StringComparison.OrdinalIgnoreCase))).Select(c => c.Value));
            }

            // remove old properties 
            log.InfoFormat("Deleting Old Resource Properties for resourceID {0}", resourceID);
            // All old rows are deleted before the inserts, so the resource ends up with exactly
            // newProperties. The old values are already held in memory at this point.
            DeleteResourcePropertiesByResourceID(resourceID);
            // insert new properties into resource properties
            log.InfoFormat("Inserting New Resource Properties for resourceID {0}", resourceID);
            InsertResourceProperties(resourceID, newProperties);
        }

        /// <summary>
        /// Uses the whole days between the parsed start and end, with the fraction cut off. A
        /// 36-hour span gives 1, and a 12-hour span gives 0, which is raised to 1, so the result is
        /// never 0 for a forward span.
        /// </summary>
        private int ConvertValueToChartDateSpanFormat(string valueInPeriodFormat)
        {
            DateTime start = DateTime.MinValue, end = DateTime.MinValue;
            Periods.Parse(ref valueInPeriodFormat, ref start, ref end);
            int difference = (int)(end - start).TotalDays;
            if (difference == 0)
                difference = 1;
            return difference;
        }

        /// <summary>
        /// The input is trimmed and upper-cased first, so " last hour " matches "LAST HOUR". The
        /// minute periods and the hour periods up to one hour all map to "1h", 2 and 4 hours to
        /// "2h", and 8 to 24 hours to "24h". Unlisted text, including "(none)" and custom ranges,
        /// gets the default "today".
        /// </summary>
        private string ConvertOldPeriodValueToNewZoomValue(string oldPeriodValue)
        {
            oldPeriodValue = oldPeriodValue.Trim().ToUpperInvariant();
            switch (oldPeriodValue)
            {
                case "LAST MINUTE":
                case "LASTMINUTE":
                case "PAST MINUTE":
                case "PASTMINUTE":
                case "LAST 5 MINUTES":
                case "LAST5MINUTES":
                case "PAST 5 MINUTES":
                case "PAST5MINUTES":
                case "CURRENT":
                case "LAST 15 MINUTES":
                case "LAST15MINUTES":
                case "PAST 15 MINUTES":
                case "PAST15MINUTES":
                case "LASTHOUR":
                case "LAST HOUR":
                case "PASTHOUR":
                case "PAST HOUR":
                    return "1h";
                case "LAST2HOURS":
                case "LAST 2 HOURS":
                case "PAST2HOURS":
                case "PAST 2 HOURS":
                case "LAST4HOURS":
                case "LAST 4 HOURS":
                case "PAST4HOURS":
                case "PAST 4 HOURS":
                    return "2h";
                case "LAST8HOURS":
                case "LAST 8 HOURS":
                case "PAST8HOURS":
                case "PAST 8 HOURS":
                case "LAST12HOURS":
                case "LAST 12 HOURS":
                case "PAST12HOURS":
                case "PAST 12 HOURS":
                case "LAST24HOURS":
                case "LAST 24 HOURS":
                case "PAST24HOURS":
                case "PAST 24 HOURS":
                    return "24h";
                case "TODAY":
                    return "today";
                case "YESTERDAY":
                    return "yesterday";
                case "THIS MONTH":
                    return "thisMonth";
                case "LAST MONTH":
                    return "lastMonth";
                case "LAST 7 DAYS":
                    return "7d";
                case "LAST 30 DAYS":
                    return "30d";
                case "LAST 3 MONTHS":
                    return "3m";
                case "THIS YEAR":
                    return "thisYear";
                case "LAST 12 MONTHS":
                    return "12m";
                default:
                    return defaultInitialZoom;
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive, so it only recognises the zoom strings
        /// ConvertOldPeriodValueToNewZoomValue returns; everything else gets 30.
        /// </summary>
        private int SampleSizeBasedOnInitialZoom(string initialZoom)
        {
            switch (initialZoom)
            {
                case "3m":
                    return 60;
                case "thisYear":
                case "12m":
                    return 360;
                default:
                    return defaultSampleSize;
            }
        }

        /// <summary>
        /// Returns every column, and GetOldResourceProperties then reads only PropertyName and
        /// PropertyValue.
        /// </summary>
        private DataTable GetResourceProperties(int resourceID)
        {
            DataTable properties = null;
            using (SqlCommand sqlCommand = SqlHelper.GetTextCommand("SELECT * FROM ResourceProperties WHERE ResourceID=@ResourceID"))
            {
                sqlCommand.Parameters.AddWithValue("@ResourceID", resourceID);
                properties = SqlHelper.ExecuteDataTable(sqlCommand);
            }
            return properties;
        }

        /// <summary>
        /// Without a chart name, it returns every resource on the file. With one, it joins to the
        /// resource's ChartName property. PropertyValue is cast to nvarchar(max) before it is
        /// compared with the parameter.
        /// </summary>
        private DataTable GetResourcesBasedOnResourceFileAndChartName(string resourceFile, string chartName)
        {
            string query = "SELECT ResourceID FROM Resources WHERE ResourceFile=@ResourceFile";
            if (!string.IsNullOrEmpty(chartName))
            {
                query = @"SELECT r.ResourceID FROM Resources r
                          inner join resourceproperties rp on r.ResourceID = rp.ResourceID
                          WHERE ResourceFile= @ResourceFile
                          AND rp.PropertyName = 'ChartName' AND Cast(rp.PropertyValue as nvarchar(max)) = @ChartFile";
            }
            DataTable resources = null;
            using (SqlCommand sqlCommand = SqlHelper.GetTextCommand(query))
            {
                sqlCommand.Parameters.AddWithValue("@ResourceFile", resourceFile);
                if (!string.IsNullOrEmpty(chartName))
                {
                    sqlCommand.Parameters.AddWithValue("@ChartFile", chartName);
                }
                resources = SqlHelper.ExecuteDataTable(sqlCommand);
            }
            return resources;
        }

        private void SetResourceFile(int resourceID, string newResourceFile)
        {
            using (SqlCommand sqlCommand = SqlHelper.GetTextCommand("UPDATE Resources SET ResourceFile=@ResourceFile WHERE ResourceID=@id"))
            {
                sqlCommand.Parameters.AddWithValue("ResourceFile", newResourceFile);
                sqlCommand.Parameters.AddWithValue("id", resourceID);
                SqlHelper.ExecuteNonQuery(sqlCommand);
            }
        }

        private void DeleteResourcePropertiesByResourceID(int resourceID)
        {
            using (SqlCommand sqlCommand = SqlHelper.GetTextCommand("DELETE FROM ResourceProperties WHERE ResourceID=@ResourceID"))
            {
                sqlCommand.Parameters.AddWithValue("@ResourceID", resourceID);
                SqlHelper.ExecuteNonQuery(sqlCommand);
            }
        }

        /// <summary>
        /// Inserts one row per call with parameterised values, so property text goes in as data
        /// rather than as SQL.
        /// </summary>
        private void InsertResourceProperty(int resourceID, ResourceProperty resourceProperty)
        {
            using (SqlCommand sqlCommand = SqlHelper.GetTextCommand(@"INSERT INTO ResourceProperties
                                       ([ResourceID],
                                        [PropertyName],
                                        [PropertyValue])
                                 VALUES
                                       (@ResourceID,
                                        @PropertyName,
                                        @PropertyValue)"))
            {
                sqlCommand.Parameters.AddWithValue("@ResourceID", resourceID);
                sqlCommand.Parameters.AddWithValue("@PropertyName", resourceProperty.PropertyName);
                sqlCommand.Parameters.AddWithValue("@PropertyValue", resourceProperty.PropertyValue);

                SqlHelper.ExecuteNonQuery(sqlCommand);
            }
        }

        /// <summary>
        /// Inserts one row per property, in list order, each with its own command.
        /// </summary>
        private void InsertResourceProperties(int resourceID, List<ResourceProperty> newProperties)
        {
            foreach (ResourceProperty newProperty in newProperties)
            {
                InsertResourceProperty(resourceID, newProperty);
            }
        }
    }
}
