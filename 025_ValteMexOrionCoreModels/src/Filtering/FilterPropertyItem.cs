/*
 * Describes one filterable field. The serializer requires its reference id and display name. Its
 * type, owner, data type, values and metadata are optional and left out of the output when null.
 * Clone builds a new item that shares the strings and gets its own copies of the nested Values and
 * MetaData collections.
 */
namespace ValteMex.Orion.Core.Models.Filtering
{
	using System;
	using System.Runtime.Serialization;

    [DataContract(Name = "FilterPropertyItem", Namespace = ValteMex.Orion.Core.Models.DataContractNamespaces.OrionCore)]
	public class FilterPropertyItem : ICloneable
	{
		#region Properties
		/// <summary>
		/// IsRequired makes deserialization fail when the FieldRefId element is absent, and Order
		/// places it first among the elements.
		/// </summary>
		[DataMember(Name = "FieldRefId", EmitDefaultValue = true, IsRequired = true, Order = 1)]
		public string FieldRefId { get; set; }

		[DataMember(Name = "DisplayName", EmitDefaultValue = true, IsRequired = true, Order = 2)]
		public string DisplayName { get; set; }

		/// <summary>
		/// EmitDefaultValue false drops this member, and each later optional member, from the
		/// serialized output when it is null.
		/// </summary>
		[DataMember(Name = "ApplicationType", EmitDefaultValue = false, IsRequired = false, Order = 3)]
		public string ApplicationType { get; set; }

		[DataMember(Name = "Values", EmitDefaultValue = false, IsRequired = false, Order = 4)]
		public FilterPropertyValues Values { get; set; }

		[DataMember(Name = "MetaData", EmitDefaultValue = false, IsRequired = false, Order = 5)]
        public FilterMeta MetaData { get; set; }

		[DataMember(Name = "OwnerDisplayName", EmitDefaultValue = false, IsRequired = false, Order = 6)]
		public string OwnerDisplayName { get; set; }

		[DataMember(Name = "DataType", EmitDefaultValue = false, IsRequired = false, Order = 7)]
		public string DataType { get; set; }

		#endregion
		public object Clone()
		{
			// Sharing strings is enough because they are immutable. Values and MetaData are cloned
			// only when non-null, and the as cast yields null if a clone returns another type.
			return new FilterPropertyItem()
			{
				FieldRefId = this.FieldRefId,
				DisplayName = this.DisplayName,
				ApplicationType = this.ApplicationType,
				Values = (this.Values == null ? null : this.Values.Clone() as FilterPropertyValues),
				MetaData = (this.MetaData == null ? null : this.MetaData.Clone() as FilterMeta),
				OwnerDisplayName = this.OwnerDisplayName,
				DataType = this.DataType
			};
		}
	}
}
