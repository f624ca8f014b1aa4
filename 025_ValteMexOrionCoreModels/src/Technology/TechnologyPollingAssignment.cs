using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Technology
{
    /// <summary>
    /// Assigns given polling to NetObject (by ID)
    /// </summary>
    [Serializable]
    [DataContract( Name = "TechnologyPollingAssignment", Namespace = "http://schemas.valtemex.com/2008/Orion" )]
    public class TechnologyPollingAssignment
    {
        /// <summary>
        /// Gets or sets the net object ID assigned with the polling.
        /// </summary>
        /// <value>The net object ID assigned with the poller.</value>
        [DataMember]
        public int NetObjectID { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the assignment is enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the polling ID assigned to the net object.
        /// </summary>
        /// <value>The polling ID assigned to the net object.</value>
        [DataMember]
        public string TechnologyPollingID { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TechnologyPollingAssignment"/> class.
        /// </summary>
        public TechnologyPollingAssignment()
        {
            // Defaults are an empty ID and net object 0, and the assignment is enabled, so new
            // assignments are active.
            TechnologyPollingID = string.Empty;
            NetObjectID = 0;
            Enabled = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TechnologyPollingAssignment"/> class using the <paramref name="source"/>
        /// as initialization value.
        /// </summary>
        /// <param name="source">The source.</param>
        public TechnologyPollingAssignment(TechnologyPollingAssignment source)
        {
            // Copy constructor: a null source throws NullReferenceException, and every field is
            // copied by value.
            NetObjectID = source.NetObjectID;
            Enabled = source.Enabled;
            TechnologyPollingID = source.TechnologyPollingID;
        }
    }
}
