/*
 * Data-contract enum that marks a datastore mapping change as an insert (0) or a delete (1).
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Name = "DataStoreMappingChangeInsertDelete", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum DataStoreMappingChangeInsertDelete
	{
		[EnumMember]
		Insert = 0,

		[EnumMember]
		Delete = 1
	}
}
