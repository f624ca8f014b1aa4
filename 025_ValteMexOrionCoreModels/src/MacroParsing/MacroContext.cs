/*
 * Gathers the macro contexts for one parsing run and lets callers fetch the first context of a
 * given type.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	[DataContract(Name = "MacroContext", Namespace = DataContractNamespaces.OrionCore)]
	public class MacroContext
	{
		/// <summary>
		/// Serialization goes through this private field. The Contexts getter returns this same
		/// list, so changes made through it affect this object; AvaibleDefinitions is not
		/// serialized.
		/// </summary>
		[DataMember]
		private List<ContextBase> contexts;
		
		public List<ContextBase> Contexts
		{
			get { return contexts; }
		}

		/// <summary>
		/// All avaible definitions for current context (if we knows all of them)
		/// </summary>
		public IEnumerable<MacroDefinition> AvaibleDefinitions { get; set; }

		public MacroContext()
		{
			contexts = new List<ContextBase>();
		}

		public void Add(ContextBase context)
		{
			contexts.Add(context);
		}

		/// <summary>
		/// OfType also matches subclasses of TContext, and the method returns null when no such
		/// context is present.
		/// </summary>
		public TContext GetData<TContext>() where TContext : ContextBase
		{
			return contexts.OfType<TContext>().FirstOrDefault();
		}
	}
}
