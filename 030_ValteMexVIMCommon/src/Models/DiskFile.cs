/*
 * Describes one file found on a data store, with its size, modified time and orphan flag. It
 * classifies the file by extension into a cached DiskFileType. Equivalent compares two instances
 * field by field, including that derived type. Equals is not overridden, so Equivalent is separate
 * from it.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
	[Serializable]
	[DataContract(Name = "DiskFile", Namespace = "http://schemas.valtemex.example/2008/Virtualization")]
	public class DiskFile : IGetIdentifier<int>
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public int DataStoreId { get; set; }

		[DataMember]
		public string DataStoreIdentifier { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public DateTime? LastModifiedTime { get; set; }

		[DataMember]
		public long? Size {get;set;}

		[DataMember]
		public bool? Orphaned { get; set; }

		/// <summary>
		/// Computed on first read from the text after the last dot and cached in _fileType, so a
		/// later rename does not reclassify. For example, "disk.vmdk" gives "VMDK", a DiskFile. A
		/// dotless name is matched whole and usually gives Unknown. Name must be non-null before
		/// the first read.
		/// </summary>
		public DiskFileType FileType
		{
			get
			{
				if (_fileType == null)
				{
					var extension = Name.Split('.').LastOrDefault() ?? string.Empty;
					switch (extension.ToUpper())
					{
						case "VMDK":
						case "VHD":
						case "VHDX":
							_fileType = DiskFileType.DiskFile;
							break;
						case "VMSN":
						case "AVHD":
						case "AVHDX":
							_fileType = DiskFileType.SnapshotFile;
							break;
						case "VSWP":
							_fileType = DiskFileType.SwapFile;
							break;
						case "LOG":
							_fileType = DiskFileType.LogFile;
							break;
						default:
							_fileType = DiskFileType.Unknown;
							break;
					}
				}

				return _fileType.Value;
			}
		}

		public bool Equivalent(object obj)
		{
			if (obj == null)
				return false;
			// The same instance returns true before any field is compared, even when Name is null.
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equivalent((DiskFile) obj);
		}

		/// <summary>
		/// Two distinct instances with a null Name are never equivalent. Reading FileType here
		/// fills both caches.
		/// </summary>
		private bool Equivalent(DiskFile other)
		{
			return other != null 
				&& Size.Equals(other.Size)
				&& LastModifiedTime == other.LastModifiedTime
				&& DataStoreId.Equals(other.DataStoreId)
				&& FileType.Equals(other.FileType)
				&& VirtualDiskID == other.VirtualDiskID
				&& Name != null
				&& Name == other.Name
				&& Orphaned == other.Orphaned
				&& ID.Equals(other.ID);
		}
		private DiskFileType? _fileType;
		public int? VirtualDiskID { get; set; }
	}

}
