/*
 * Holds the constant plugin name that this module's recommendations code uses.
 */
using System.Data.SqlClient;

using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Recommendations
{
    public class CommonConstants
    {
        public const string RecommendationsPluginName = "VIM";
    }
}
