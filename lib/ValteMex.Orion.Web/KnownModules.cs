using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Web
{
    /// <summary>
    /// The modules whose settings the website links, by module (product tag).
    /// </summary>
    public static class KnownModules
    {
        public enum ModuleFilter
        {
            /// <summary>
            /// Modules whose management a user may be allowed; all known modules are.
            /// </summary>
            SupportCanManage
        }

        private static readonly SettingInfo[] settings =
        {
            new SettingInfo("NPM", "NPM Settings", "/Orion/NPM/Admin/Settings.aspx"),
            new SettingInfo("VIM", "Virtualization Settings", "/Orion/VIM/Admin/Settings.aspx")
        };

        public static Dictionary<string, SettingInfo> Modules(ModuleFilter filter)
        {
            return ModuleSettings(filter).ToDictionary(s => s.Module, StringComparer.OrdinalIgnoreCase);
        }

        public static IEnumerable<SettingInfo> ModuleSettings(ModuleFilter filter)
        {
            return settings;
        }
    }
}
