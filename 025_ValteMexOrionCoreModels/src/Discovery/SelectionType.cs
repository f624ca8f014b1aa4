namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Runtime.Serialization;

    using ValteMex.Orion.Core.Models.Interfaces;

    /// <summary>
    /// Represents selection type for any discovered objects (regular, node, interface, volumes etc.)
    /// </summary>
    /// <typeparam name="T">specific type that is used as selection type</typeparam>
    [Serializable]
    public class SelectionType<T> : ISelectionType
    {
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
        public string TypeName
        {
            // The name of T with no namespace, so generic arguments in different namespaces that
            // share a name give the same TypeName.
            get { return typeof(T).Name; }
        }

        /// <summary>
        /// Gets or sets action performed for selection
        /// </summary>
        [DataMember]
        public SelectActionType ActionType { get; set; }

        /// <summary>
        /// Creates an instance of the SelectionType class
        /// </summary>
        /// <param name="displayName">display name</param>
        /// <param name="order">display order</param>
        public SelectionType(string displayName, uint order)
        {
            // Null throws ArgumentNullException before the general check, so IsNullOrEmpty below
            // can only be caught by an empty string.
            if (displayName == null)
            {
                throw new ArgumentNullException("displayName");
            }

            if (string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentException("displayName is empty string");
            }

            this.DisplayName = displayName;
            this.Order = order;
            // Select is the default action; the overload that takes an action replaces it after
            // this constructor has run.
            this.ActionType = SelectActionType.Select;
        }

        /// <summary>
        /// Creates an instance of the SelectionType class
        /// </summary>
        /// <param name="displayName">display name</param>
        /// <param name="order">display order</param>
        /// <param name="actionType">action</param>
        public SelectionType(string displayName, uint order, SelectActionType actionType)
            : this(displayName, order)
        {
            // Runs after the chained constructor, so this value overrides the default Select.
            this.ActionType = actionType;
        }
    }
}
