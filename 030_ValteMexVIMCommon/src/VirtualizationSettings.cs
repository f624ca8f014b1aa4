/*
 * Reads a numeric setting by id and falls back to the caller's default, with a warning, when the
 * stored value is missing or empty.
 */
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using System;

namespace ValteMex.VIM.Common
{
  public class VirtualizationSettings : IVirtualizationSettings
  {
    private static Log log = new Log();

    public double GetVirtualizationSettingByID(string id, double defaultValue)
    {
      // An empty id also throws ArgumentNullException.
      if (string.IsNullOrEmpty(id)) throw new ArgumentNullException(nameof(id));
      string settingValue = SettingsDAL.Get(id);
      if (string.IsNullOrEmpty(settingValue))
      {
        log.WarnFormat("Unable to get Virtualization setting with id \"{0}\" and returning default value {1}", (object) id, (object) defaultValue);
        return defaultValue;
      }
      // Parses with the current culture. Non-numeric text throws FormatException instead of
      // returning the default.
      return Convert.ToDouble(settingValue);
    }
  }
}
