/*
 * Data contracts for a UI response: categories, each with icons and counts, plus optional traces
 * and information service error messages. Icons and counts use one- to three-letter element names.
 * Several members stay off the wire, so they exist only in memory and hold default values after
 * deserialization.
 */
using System.Runtime.Serialization;
using ValteMex.InformationService.Contract2;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "UiCategory", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiCategory
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public string Id { get; set; }

        [DataMember(Name = "Icons", IsRequired = true, Order = 2)]
        public UiIcon[] Icons { get; set; }

        [DataMember(Name = "Counts", IsRequired = true, Order = 3)]
        public UiCount[] Counts { get; set; }

        /// <summary>
        /// Left out when null, unlike Icons and Counts, which are required.
        /// </summary>
        [DataMember(Name = "SelectionCounts", IsRequired = false, EmitDefaultValue = false, Order = 4)]
        public UiCount[] SelectionCounts { get; set; }
    }

    /// <summary>
    /// Serialized under the contract name Count, with the value in element N.
    /// </summary>
    [DataContract(Name = "Count", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiCount
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public int Id { get; set; }

        [DataMember(Name = "N", IsRequired = true, Order = 2)]
        public int N { get; set; }
    }

    [DataContract(Name = "Icon", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiIcon
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Status goes out as S and ChildStatus as cS; XML element names are case-sensitive, so the
        /// two stay distinct.
        /// </summary>
        [DataMember(Name = "S", IsRequired = true, Order = 2)]
        public int Status { get; set; }
        
        [DataMember(Name = "cS", IsRequired = true, Order = 3)]
        public int ChildStatus { get; set; }

        [DataMember(Name = "O", IsRequired = true, Order = 4)]
        public int UiOrder { get; set; }

        /// <summary>
        /// Not serialized, so it is 0 after deserialization.
        /// </summary>
        [IgnoreDataMember]
        public int Severity { get; set; }

        [DataMember(Name = "N", IsRequired = true, Order = 5)]
        public string DisplayName { get; set; }

        [DataMember(Name = "D", IsRequired = true, Order = 6)]
        public string DetailsUrl { get; set; }

        /// <summary>
        /// This flag and the two below are written only when true, and absent elements read back as
        /// false.
        /// </summary>
        [DataMember(Name = "isS", IsRequired = false, EmitDefaultValue = false, Order = 7)]
        public bool IsSelected { get; set; }

        [DataMember(Name = "isR", IsRequired = false, EmitDefaultValue = false, Order = 8)]
        public bool IsSelectionRelation { get; set; }

        [DataMember(Name = "isF", IsRequired = false, EmitDefaultValue = false, Order = 9)]
        public bool IsFilterMatch { get; set; }

        /// <summary>
        /// Not serialized, so it reads back as false.
        /// </summary>
        [IgnoreDataMember]
        public bool IsForcedMembership { get; set; }
    }

    [DataContract(Name = "UiResponse", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiResponse
    {
        [DataMember(Name = "Categories", IsRequired = true, Order = 1)]
        public UiCategory[] Categories { get; set; }

        /// <summary>
        /// Same element type as TraceBucket.Journal; left out when null.
        /// </summary>
        [DataMember(Name = "Traces", IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public TraceEntry[] Traces { get; set; }

        /// <summary>
        /// Left out when null.
        /// </summary>
        [DataMember(Name = "SwisErrorMessages", IsRequired = false, EmitDefaultValue = false, Order = 3)]
        public ErrorMessage[] SwisErrorMessages { get; set; }
    }
}
