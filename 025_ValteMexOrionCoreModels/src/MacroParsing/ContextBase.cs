using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	/// <summary>
	/// Base class for macro context.
	/// </summary>
	[DataContract]
    [KnownType(typeof(ReportingContext))]
    [KnownType(typeof(AlertingContext))]
    [KnownType(typeof(GenericContext))]
    [KnownType(typeof(SwisEntityContext))]
    [KnownType(typeof(OutputConfigurationContext))]
    [KnownType(typeof(ContextCollection))]
	public abstract class ContextBase
	{}
}
