/*
 * Holds a plugin's id, name and description, fixed at construction. These are exposed only through
 * explicit IPluginInfo members, so callers must go through the interface. The component list is
 * created on first access by GetComponents and shared by Components and NeedToConfigure. Priority
 * starts at 0 and IsConfigured at false until set.
 */
using ValteMex.ConfigurationWizard.Common;
using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
  public class PluginInfo : IPluginInfo
  {
    int m_moduleId;
    string m_name;
    string m_description;
    ComponentInfoList m_components;
    bool m_isConfigured;
    List<string> mServicesWhichCantBeStopped;

    public PluginInfo(int moduleId, string name, string description)
    {
      m_moduleId = moduleId;
      m_name = name;
      m_description = description;
      mServicesWhichCantBeStopped = new List<string>();
    }

    #region IPluginInfo Members
    int IPluginInfo.ModuleId
    {
      get { return this.m_moduleId; }
    }

    string IPluginInfo.Name
    {
      get { return this.m_name; }
    }

    List<string> IPluginInfo.ServicesWhichCantBeStopped
    {
      // Returns the same mutable list each time, so callers add service names to it directly.
      get { return this.mServicesWhichCantBeStopped; }
    }

    string IPluginInfo.Description
    {
      get { return this.m_description; }
    }

    /// <summary>
    /// An auto-property with no backing field of its own in the class; it is readable only through
    /// the interface.
    /// </summary>
    int IPluginInfo.Priority { get; set; }

    ComponentInfoList IPluginInfo.Components
    {
      get
      {
        return GetComponents();
      }
    }

    bool IPluginInfo.NeedToConfigure
    {
      get
      {
        // This is true as soon as any component needs configuring. An empty component list gives
        // false.
        foreach (IComponentInfo info in GetComponents())
          if (info.NeedToConfigure) return true;
        return false;
      }
    }

    bool IPluginInfo.IsConfigured
    {
      get
      {
        return this.m_isConfigured;
      }
      set
      {
        this.m_isConfigured = value;
      }
    }

    #endregion
    
    /// <summary>
    /// Subclasses call this to add components. Every call after the first returns the same list
    /// instance.
    /// </summary>
    protected ComponentInfoList GetComponents()
    {
      if (m_components == null)
        m_components = new ComponentInfoList();
      return m_components;
    }
  }


}
