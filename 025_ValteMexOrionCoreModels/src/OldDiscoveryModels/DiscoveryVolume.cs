/*
 * Describes a volume found during discovery. Its id, type, status and description are fixed at
 * construction, IsSelected records whether it is checked in the discovery view, and a localized
 * type name is derived on demand.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Common.Snmp;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
	[Serializable]
	public class DiscoveryVolume
	{
		#region Properties

		[DataMember]
		public int VolumeID { get; private set; }

		[DataMember]
		public VolumeType VolumeType { get; private set; }

		[DataMember]
		public DiscoveryVolumeStatus VolumeStatus { get; private set; }

		/// <summary>
		/// This property is not a DataMember, so it is not serialized. Each read calls
		/// VolumeTypeHelper.GetLocalizedVolumeType with the current VolumeType.
		/// </summary>
		public string VolumeTypeDescription
		{
			get
			{
				return VolumeTypeHelper.GetLocalizedVolumeType(VolumeType);
			}
		}

		[DataMember]
		public string VolumeDescription { get; private set; }

		/// <summary>
		/// Indicate, whether Volume is checked in list in Discovery view
		/// </summary>
		[DataMember]
		public bool IsSelected { get; set; }

		#endregion Properties

		#region Constructors

		private DiscoveryVolume()
		{ }

		public DiscoveryVolume(int volumeID, VolumeType volumeType, string volumeDescription, DiscoveryVolumeStatus volumeStatus)
		{
			VolumeID = volumeID;
			VolumeType = volumeType;
			VolumeDescription = volumeDescription;
			VolumeStatus = volumeStatus;
		}

		/// <summary>
		/// Copies all five stored members, including IsSelected, which the other public constructor
		/// leaves false.
		/// </summary>
		public DiscoveryVolume(DiscoveryVolume volume)
		{
			this.VolumeID = volume.VolumeID;
			this.VolumeType = volume.VolumeType;
			this.VolumeDescription = volume.VolumeDescription;
			this.VolumeStatus = volume.VolumeStatus;
			this.IsSelected = volume.IsSelected;
		}

		#endregion Constructors
	}

}
