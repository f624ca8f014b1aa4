using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models
{
    /// <summary>
    /// ActionData carries no DataContract attribute, so its DataMember attributes are ignored by
    /// the data contract serializer, which serializes all public members instead.
    /// </summary>
    public class ActionData
    {
        /// <summary>
        /// Gets or sets the action ID.
        /// </summary>
        /// <value>The action ID.</value>
        [DataMember]
        public Int32 ActionID { get; set; }

        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        /// <value>The name of the category.</value>
        [DataMember]
        public String CategoryType { get; set; }
    }
}
