namespace ValteMex.Common.Snmp
{
	/// <summary>
	/// Storage types, numbered as the hrStorageTypes of HOST-RESOURCES-MIB; stored as numbers
	/// and named in icon paths.
	/// </summary>
	public enum VolumeType
	{
		Unknown = 0,
		Other = 1,
		RAM = 2,
		VirtualMemory = 3,
		FixedDisk = 4,
		RemovableDisk = 5,
		FloppyDisk = 6,
		CompactDisk = 7,
		RamDisk = 8,
		FlashMemory = 9,
		NetworkDisk = 10,
		MountPoint = 100,
	}
}
