namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// Error numbers the engine sets on a request. An agent's error-status is reported as
	/// WindowsErrorBase plus the status, so noSuchName is 31002 and genErr 31005.
	/// </summary>
	public enum SnmpEngineCode : uint
	{
		WindowsErrorBase = 31000,
		OperationTimedOut = 31040,
		CouldNotLocateEndpoint = 31201,
		HostNotReachable = 31202,
		WinsockNotLoaded = 31203,
		InvalidPacketFormat = 31204,
		NoResponse = 31220,
		Canceled = 31221,
		OutOfResources = 31222,
		FIPSNotSupportMD5 = 31225,
	}
}
