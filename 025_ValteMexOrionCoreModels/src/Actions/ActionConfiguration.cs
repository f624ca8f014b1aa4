/*
 * Base for action settings objects. The one-argument Load builds a new RawMacroParser and passes
 * it to the abstract two-argument Load, so derived classes only have to implement that overload to
 * read an ActionDefinition.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Models.MacroParsing;
using ValteMex.Orion.Core.Models.Actions.Contracts;

namespace ValteMex.Orion.Core.Models.Actions
{
    [DataContract]
    public abstract class ActionConfiguration : IActionConfiguration
    {
        public abstract string ActionTypeID { get; }

        public void Load(ActionDefinition action)
        {           
            IMacroParser macroParser = new RawMacroParser();
            Load(action, macroParser);
        }

        public abstract void Load(ActionDefinition action, IMacroParser macroParser);

        public virtual string GetDescription() { return string.Empty; }       
    }
}
