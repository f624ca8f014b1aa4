/*
 * A data-contract credential for managing an agent that carries the agent's numeric id, its Guid
 * and plugin names. Each new instance sets its Name and starts with no plugins.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Discovery.Contract.Models
{
    [KnownType(typeof(Credential))]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion"
                     , Name = "AgentManagementCredential")]
    [Serializable]
    public class AgentManagementCredential : Credential
    {
        /// <summary>
        /// One array is shared by every new instance; because it has zero length, nothing can be
        /// written into it.
        /// </summary>
        private static readonly string[] EmptyStringArray = new string[0];

        public AgentManagementCredential()
            : base()
        {
            this.Name = "AgentManagementCredential";
            this.Plugins = EmptyStringArray;
        }

		[DataMember]
		public int AgentId { get; set; }
		
		[DataMember]
		public Guid AgentGuid { get; set; }

		[DataMember]
		public String[] Plugins { get; set; }
    }
}
