/*
 * Extends DiscoveryResultBase with a list of the nodes a profile discovered; both constructors
 * start that list empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ValteMex.Common.Utility;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
	[Serializable]
    [DataContract(Name = "DiscoveryResult", Namespace = ValteMex.Orion.Core.Models.DataContractNamespaces.OrionCore)]
	public class DiscoveryResult : DiscoveryResultBase
	{
		#region Properties

        [DataMember]
		[Obsolete("LS DIscovery", false)]
		public List<DiscoveryNode> DiscoveryNodes { get; set; }

		#endregion Properties

		#region Constructors

		public DiscoveryResult(int profileID)
		{
			this.ProfileID = profileID;
			DiscoveryNodes = new List<DiscoveryNode>();
		}

		/// <summary>
		/// Copies the inherited ProfileID, EngineId and DuplicateNodesFromOtherPollingEngines from
		/// result, but does not copy its nodes.
		/// </summary>
		public DiscoveryResult(DiscoveryResult result)
		{
			this.ProfileID = result.ProfileID;
			this.EngineId = result.EngineId;
			this.DuplicateNodesFromOtherPollingEngines = result.DuplicateNodesFromOtherPollingEngines;
			this.DiscoveryNodes = new List<DiscoveryNode>();
		}

		#endregion Constructors

		#region Methods

		public override string ToString()
		{
			// string.Format calls List<T>.ToString here, which returns the type name rather than
			// the node entries.
			return string.Format("ProfileID={0}, DiscoveryNodes={1}", ProfileID, DiscoveryNodes);
		}

		#endregion Methods
	}
}
