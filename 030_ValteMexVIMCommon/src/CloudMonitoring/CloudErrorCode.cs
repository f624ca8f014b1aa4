namespace ValteMex.VIM.Common.CloudMonitoring
{
	/// <summary>
	/// The fields are static readonly, not const, so they cannot be used as switch case labels.
	/// Cloud errors set bit 0x0001_0000 with a subcode below it, for example 0x0001_0002.
	/// Throttling and polling codes leave that bit clear.
	/// </summary>
	public static class CloudErrorCode
	{
		///<summary>Mapped to the value: 0000 0000</summary>
		public static readonly uint NoError = 0x0000_0000U;
		///<summary>Mapped to the value: 0001 0000</summary>
		public static readonly uint CloudError = 0x0001_0000U;

		///<summary>Mapped to the value: 0001 0001</summary>
		public static readonly uint CloudErrorNameResolutionFailure = 0x0001_0001U;
		///<summary>Mapped to the value: 0001 0002</summary>
		public static readonly uint CloudErrorInvalidParameterValue = 0x0001_0002U;
		///<summary>Mapped to the value: 0001 0003</summary>
		public static readonly uint CloudErrorInvalidClientTokenIdOrSignatureDoesNotMatch = 0x0001_0003U;

		///<summary>Mapped to the value: 0000 1004</summary>
		public static readonly uint CloudErrorThrottling = 0x1004;
		///<summary>Mapped to the value: 0000 1005</summary>
		public static readonly uint CloudErrorThrottlingInstances = 0x1005;
		///<summary>Mapped to the value: 0000 1006</summary>
		public static readonly uint CloudErrorThrottlingVolumes = 0x1006;

		///<summary>Mapped to the value: 0000 1007</summary>
		public static readonly uint CloudInstancePollingError = 0x1007;
		///<summary>Mapped to the value: 0000 1008</summary>
		public static readonly uint CloudVolumePollingError = 0x1008;
		///<summary>Mapped to the value: 0000 1009</summary>
		public static readonly uint CloudAutoscallingGroupPollingError = 0x1009;
	}
}
