/*
 * Virtual machine action that relocates a VM's disks from one or more source datastores to a
 * single destination datastore and path. The reverse action swaps the source and destination disk
 * lists and takes its destination from the first source disk. Equivalence compares datastore IDs
 * and disk sets regardless of order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.Models;
using Resources = ValteMex.VIM.Strings.Resources;

namespace ValteMex.VIM.Common.ManagementActions
{
	[Serializable]
	[DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "StorageRelocationAction")]
	public class StorageRelocationAction : VMAction
	{
		public StorageRelocationAction(int virtualMachineID) : base(ManagementEnums.ActionName.PerformRelocation, virtualMachineID) { }

		protected StorageRelocationAction() { }

		[DataMember]
		public int DatastoreID { get; set; }

		[DataMember]
		public string DatastoreName { get; set; }

		[DataMember]
		public string DestinationPath { get; set; }

		[DataMember]
		public List<int> SourceDatastoreIDs { get; set; }

		[DataMember]
		public List<string> SourceDatastoreNames { get; set; }

		[DataMember]
		public List<VirtualMachineDiskDescriptor> SourceDataStoreDisks { get; set; }

		[DataMember]
		public List<VirtualMachineDiskDescriptor> DestinationDataStoreDisks { get; set; }

		public override string Description => string.Format(Resources.VIMLIBCODE_TK0_44, VirtualMachineName, DatastoreName);

		public override ManagementAction GetOppositeAction()
		{
			// The reverse's destination path is the parent directory of the first source disk's
			// path; an empty path or no disks leaves it null.
			var first = SourceDataStoreDisks.FirstOrDefault();
			string destinationPathHelper = null;
			if (first != null)
			{
				destinationPathHelper = !string.IsNullOrEmpty(first.Path) ? Directory.GetParent(first.Path).FullName : null;
			}

			// Copies the list so the reverse action does not share it with this one; the
			// descriptors themselves are the same objects.
			var newSource = new List<VirtualMachineDiskDescriptor>(DestinationDataStoreDisks);

			// The reverse targets the datastore of the first source disk and the first source
			// datastore name, and this action's single destination becomes its only source.
			return new StorageRelocationAction(VirtualMachineId)
			{
				VirtualMachineName = VirtualMachineName,
				DatastoreID = SourceDataStoreDisks.FirstOrDefault().DataStoreID,
				DatastoreName = SourceDatastoreNames.FirstOrDefault(),
				DestinationPath = destinationPathHelper,
				SourceDatastoreIDs = new List<int> { DatastoreID },
				SourceDatastoreNames = new List<string> { DatastoreName },
				DestinationDataStoreDisks = new List<VirtualMachineDiskDescriptor>(SourceDataStoreDisks),
				SourceDataStoreDisks = newSource
			};
		}

		public override bool Equivalent(Batching.Contract.IAction other)
		{
			var action = other as StorageRelocationAction;
			// IDs are sorted before comparing, so [3, 1] matches [1, 3], but duplicates still
			// count. Disks compare as sorted "datastoreId:diskId" strings.
			return (base.Equivalent(action)
				&& action.DatastoreID == DatastoreID
				&& action.SourceDatastoreIDs.OrderBy(sd => sd).SequenceEqual(SourceDatastoreIDs.OrderBy(sd => sd))
				&& action.SourceDataStoreDisks.Count == SourceDataStoreDisks.Count
				&& action.SourceDataStoreDisks.Select(d => $"{d.DataStoreID}:{d.VirtualMachineDiskID}").OrderBy(d => d).SequenceEqual(SourceDataStoreDisks.Select(d => $"{d.DataStoreID}:{d.VirtualMachineDiskID}").OrderBy(d => d))
				&& action.DestinationDataStoreDisks.Count == DestinationDataStoreDisks.Count
				&& action.DestinationDataStoreDisks.Select(d => $"{d.DataStoreID}:{d.VirtualMachineDiskID}").OrderBy(d => d).SequenceEqual(DestinationDataStoreDisks.Select(d => $"{d.DataStoreID}:{d.VirtualMachineDiskID}").OrderBy(d => d)));
		}
	}
}
