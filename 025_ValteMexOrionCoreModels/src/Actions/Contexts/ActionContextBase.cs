/*
 * Base execution context for actions. Its constructor creates an empty MacroContext, and the
 * KnownType attributes let DataContractSerializer accept the three listed types where this base
 * type is declared.
 */
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.MacroParsing;

namespace ValteMex.Orion.Core.Models.Actions.Contexts
{
    [DataContract]
    [KnownType(typeof(AlertingActionContext))]
    [KnownType(typeof(ReportingActionContext))]
    [KnownType(typeof(GeolocationActionContext))]
    public class ActionContextBase
    {
        protected ActionContextBase()
        {
            MacroContext = new MacroContext();
        }

        /// <summary>
        /// Not a DataMember here, so it is serialized only where a subclass overrides it with the
        /// attribute, as AlertingActionContext does.
        /// </summary>
        public virtual ActionEnviromentType EnviromentType { get; set; }
       
        [DataMember]
        public MacroContext MacroContext { get; set; }
    }
}
