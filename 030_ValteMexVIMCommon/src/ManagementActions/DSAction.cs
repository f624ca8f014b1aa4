/*
 * Abstract base for actions aimed at a datastore rather than a virtual machine. It carries the
 * datastore's ID, name and host ID, reports Datastore as the managed object type, and adds the ID
 * and host ID to the inherited equivalence test; the name is not compared.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.ManagementActions;

namespace ValteMex.VIM.Common.ManagementActions
{
	[Serializable]
	[XmlInclude(typeof(DeleteDatastoreFileAction))]
	[DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "DSAction")]
	public abstract class DSAction : ManagementAction
	{
		[DataMember]
		public int DataStoreId { get; set; }

		[DataMember]
		public string DataStoreName { get; set; }

		[DataMember]
		public int DataStoreHostId { get; set; }

		protected DSAction() { }

		/// <summary>
		/// Passes the action name's text to the base as the type string and also stores the enum,
		/// so both stay in step.
		/// </summary>
		protected DSAction(ManagementEnums.ActionName type, int dataStoreId) : base(type.ToString())
		{
			ActionType = type;
			DataStoreId = dataStoreId;
		}

		public override ManagementEnums.ManagedObjectType ManagedObjectType => ManagementEnums.ManagedObjectType.Datastore;

		public override bool Equivalent(Batching.Contract.IAction other)
		{
			var action = other as DSAction;
			return base.Equivalent(action) && action.DataStoreId == this.DataStoreId && action.DataStoreHostId == this.DataStoreHostId;
		}
	}
}
