/*
 * Scans the top level of applicationPath for "*.OrionJob" files and passes each WebPage element's
 * URL attribute through the caller's migrator function. A file is saved only when at least one URL
 * changed. A failure while listing files is logged and ends the run. A failure inside one file is
 * logged and processing moves on to the next file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

using ValteMex.Logging;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
  public static class ReportSchedulerMigration
  {
    static readonly Log log = new Log();

    public static void MigrateOldReportSchedulerTasks(string applicationPath, Func<string, string> migratorFunction)
    {
      log.Debug("Starting migration of old Report Scheduler jobs");

      try
      {
        var folder = new DirectoryInfo(applicationPath);

        // GetFiles with a pattern searches only the top directory, not subfolders.
        var jobs = folder.GetFiles("*.OrionJob");
        
        foreach (var job in jobs)
        {
          ProcessFile(job.FullName, migratorFunction);
        }
      }
      catch (Exception e)
      {
        log.Error("Problem occured duringi old Report Scheduler jobs migration", e);
      }
    }

    private static void ProcessFile(string fileName, Func<string, string> migratorFunction)
    {
      try
      {
        var doc = new XmlDocument();
        // A null resolver stops loading from fetching external DTDs or entities.
        doc.XmlResolver = null;
        doc.Load(fileName);

        var rootNode = doc.DocumentElement;
        if (rootNode == null) return;

        // The absolute path is evaluated from the document root, so a file whose root element is
        // not OrionJob yields no matches and is left unchanged.
        var webPages = rootNode.SelectNodes("/OrionJob/WebPages/WebPage");

        if (webPages == null) return;

        bool nodeModified = false;

        foreach (XmlNode webPage in webPages)
        {
          // A WebPage without a URL attribute throws here. The catch below then logs the error,
          // and the whole file is left unsaved, including any links already converted in it.
          var oldLink = webPage.Attributes["URL"].Value;

          var convertedLink = migratorFunction(oldLink);
          
          // The comparison ignores case, so a conversion that changes only letter case, such as
          // "a.aspx" to "A.aspx", does not count as a change and is not saved.
          if (string.Compare(oldLink, convertedLink, true, CultureInfo.InvariantCulture) != 0)
          {
            webPage.Attributes["URL"].Value = convertedLink;
            nodeModified = true;
          }
        }

        if (nodeModified)
        {
          log.DebugFormat("Links in file \"{0}\" were converted. Saving changes...", fileName);
          doc.Save(fileName);
        }
      }
      catch (Exception ex)
      {
        log.Error(string.Format("Processing scheduler file \"{0}\" for migration", fileName), ex);
      }
    }
  }
}
