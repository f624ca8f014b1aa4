/*
 * Datastore action that deletes one file, identified by ID and full path. Its description names
 * the file and the datastore, and two such actions are equivalent when the DSAction checks, the
 * file ID and the path all match.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Enums;
using Resources = ValteMex.VIM.Strings.Resources;

namespace ValteMex.VIM.Common.ManagementActions
{
	[Serializable]
	[DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "DeleteDatastoreFileAction")]
	public class DeleteDatastoreFileAction : DSAction
	{
		[DataMember]
		public string FullFilePath { get; set; }

		[DataMember]
		public int FileID { get; set; }

		public DeleteDatastoreFileAction(int dataStoreID) : base(ManagementEnums.ActionName.DeleteDatastoreFile, dataStoreID)
		{
		}

		protected DeleteDatastoreFileAction()
		{
		}

		/// <summary>
		/// Description is computed from the other members, so it is not serialized along with the
		/// action.
		/// </summary>
		[IgnoreDataMember]
		public override string Description => string.Format(Resources.VIMLIBCODE_TK0_59, FullFilePath, DataStoreName);

		public override bool Equivalent(Batching.Contract.IAction other)
		{
			var action = other as DeleteDatastoreFileAction;
			// The path comparison is ordinal and case-sensitive, so paths that differ only in
			// letter case are not equivalent.
			return base.Equivalent(action) && action.FileID == this.FileID && action.FullFilePath == FullFilePath;
		}
	}
}
