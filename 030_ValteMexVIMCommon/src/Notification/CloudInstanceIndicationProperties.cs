/*
 * String keys for cloud instance indication property sets. Code that writes these properties and
 * code that reads them must use the same constant, because any edit to a value changes the key
 * itself.
 */
namespace ValteMex.VIM.Common.Notification
{
	/// <summary>
	/// Contains a list of all XML names needed by this event publisher.
	/// </summary>
	public static class CloudInstanceIndicationProperties
	{
		public const string SourceInstanceType = "SourceInstanceType";
		public const string SourceInstanceUri = "SourceInstanceUri";
		/// <summary>
		/// Several constants differ from their values, for example AccountId, whose value is
		/// CloudAccountId; always use the value when matching keys.
		/// </summary>
		public const string AccountId = "CloudAccountId";
		public const string EbsOptimized = "EbsOptimized";
		public const string InstanceId = "InstanceId";
		public const string InstanceType = "InstanceType";
		/// <summary>
		/// The value is Monitored, not IsMonitored.
		/// </summary>
		public const string IsMonitored = "Monitored";
		public const string ManagedStatus = "ManagedStatus";
		/// <summary>
		/// The value is CloudWatchMonitored, which differs from the member name.
		/// </summary>
		public const string MonitoringState = "CloudWatchMonitored";
		public const string Name = "Name";
		public const string NodeId = "NodeId";
		public const string KernelId = "KernelId";
		public const string PreviousProperties = "PreviousProperties";
		/// <summary>
		/// The value spells DNS in upper case, unlike PublicDnsName.
		/// </summary>
		public const string PrivateDnsName = "PrivateDNSName";
		public const string PublicDnsName = "PublicDnsName";
		public const string RamdiskId = "RamdiskId";
		public const string RegionId = "CloudRegionId";
		public const string RootDeviceName = "RootDeviceName";
		public const string SourceDestCheck = "SourceDestinationCheck";
		public const string State = "State";
		public const string StateTransitionReason = "StateTransitionReason";
		public const string Type = "Type";
		public const string Unmanaged = "Unmanaged";
		public const string Uri = "Uri";
		public const string VirtualMachineId = "VirtualMachineId";
	}
}
