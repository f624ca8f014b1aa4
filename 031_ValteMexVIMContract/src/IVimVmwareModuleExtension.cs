using System.Collections.Generic;

namespace ValteMex.VIM.Contract
{
    /// <summary>
    /// Name or names under which an extension is matched to its modules and licence checks.
    /// </summary>
    public interface IVimVmwareModuleExtension
    {
        /// <summary>
        /// Module name. Extension could support more modules but typicaly we use just one name for extension.
        /// </summary>
        string ModuleName { get; }

        /// <summary>
        /// List of modules which are supported by extension.
        /// </summary>
        IEnumerable<string> SupportedModules { get; }
    }
}
