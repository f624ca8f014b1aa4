/*
 * Loads the "sw.web.compression" section from a persistent config file, or from the application's
 * own configuration when that file lacks it, and keeps it in one lazily created shared instance.
 * Save writes the section into the persistent file and swaps in the returned section, so later
 * GetRule calls use it.
 */
using System.Configuration;
using System.IO;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Configuration;

namespace ValteMex.ConfigurationWizard.Common.WebHelper
{
  public class WebCompressionRuleManager
  {
    private static WebCompressionRuleManager _instance;
	private WebCompressionSection _section;
    private bool _isSaved;

    public bool IsSaved
    {
      get { return _isSaved; }
    }

    public static WebCompressionRuleManager Instance
    {
      get
      {
        // Created on first access; later calls return the same object.
        return _instance ?? (_instance = new WebCompressionRuleManager());
      }
    }
    private WebCompressionRuleManager()
    {
      // load persit section into _section 
      string configFile = Path.Combine(WebCompressionSection.GetPersistentConfigFolder(), WebCompressionSection.GetPersistentConfigFile());
      var map = new ExeConfigurationFileMap { ExeConfigFilename = configFile };
	  Configuration currentConfiguration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
      // The as cast yields null when the file lacks this section, which triggers the fallback
      // below.
      _section = currentConfiguration.GetSection("sw.web.compression") as WebCompressionSection;

      // persit section does not exist laod whole from all other resource
      if (_section == null)
      {
        _isSaved = false;
        _section = ConfigurationManager.GetSection("sw.web.compression") as WebCompressionSection;
      }
    }

    public void Save()
    {
      string dir = WebCompressionSection.GetPersistentConfigFolder();
      string configFile = Path.Combine(dir, WebCompressionSection.GetPersistentConfigFile());
      // The folder is created first so the file can be written inside it.
      if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
      _section = ConfigurationHelper.EnsureSectionInFile<WebCompressionSection>("sw.web.compression", configFile);
      // Only this call sets the flag to true.
      _isSaved = true;
    }

    public WebCompressionRule GetRule(string path)
    {
      return WebCompressionSection.GetRule(_section, path);
    }
  }
}
