namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Runtime.Serialization;

    using ValteMex.Orion.Core.Models.Interfaces;

    /// <summary>
    /// Represents selection type for SNMP OID
    /// </summary>
    [Serializable]
    public class TagSelectionType : ISelectionType
    {
        /// <summary>
        /// Any tag
        /// </summary>
        public const string AnyTag = "ANY";

        /// <summary>
        /// Gets or sets display name
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets order of display
        /// </summary>
        [DataMember]
        public uint Order { get; set; }

        /// <summary>
        /// Gets name of selection type
        /// </summary>
        [DataMember]
        public string TypeName { get; private set; }

        /// <summary>
        /// Gets or sets action performed for selection
        /// </summary>
        [DataMember]
        public SelectActionType ActionType { get; set; }

        /// <summary>
        /// Creates an instance of the TagSelectionType class
        /// </summary>
        /// <param name="displayName">display name</param>
        /// <param name="typeName">type name</param>
        /// <param name="order">display order</param>
        public TagSelectionType(string displayName, string typeName, uint order)
        {
            // Null and empty values throw different exception types, for both arguments.
            if (displayName == null)
            {
                throw new ArgumentNullException("displayName");
            }

            // Whitespace-only names pass these checks; only an exactly empty string is rejected.
            if (displayName == string.Empty)
            {
                throw new ArgumentException("displayName is empty");
            }

            if (typeName == null)
            {
                throw new ArgumentNullException("typeName");
            }

            if (typeName == string.Empty)
            {
                throw new ArgumentException("typeName is empty");
            }

            this.DisplayName = displayName;
            // Unlike SelectionType, the type name is supplied by the caller and serialized, since
            // there is no type argument to derive it from.
            this.TypeName = typeName;
            this.Order = order;
            // Default action; the four-argument constructor overrides it after this one runs.
            this.ActionType = SelectActionType.Select;
        }

        /// <summary>
        /// Creates an instance of the TagSelectionType class
        /// </summary>
        /// <param name="displayName">display name</param>
        /// <param name="typeName">type name</param>
        /// <param name="order">display order</param>
        /// <param name="actionType">action</param>
        public TagSelectionType(string displayName, string typeName, uint order, SelectActionType actionType)
            : this(displayName, typeName, order)
        {
            // Runs after the chained constructor, so the caller's action replaces the default.
            this.ActionType = actionType;
        }        
    }
}
