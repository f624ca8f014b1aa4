/*
 * Declares P/Invoke bindings to the Windows service control manager in advapi32.dll; a manager
 * handle from OpenSCManager feeds OpenService and the database lock calls, and every handle is
 * released with CloseServiceHandle.
 */
using System;
using System.Runtime.InteropServices;
namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	internal class NativeMethods
	{
		/// <summary>
		/// With no CharSet set, strings marshal as ANSI and the runtime resolves the A-suffixed
		/// export.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint="OpenSCManager")]
		public static extern global::System.IntPtr OpenSCManager(string machineName, string databaseName, ServiceControlAccessRights desiredAccess);

		[DllImport("advapi32.dll", EntryPoint="CloseServiceHandle")]
		public static extern int CloseServiceHandle(global::System.IntPtr hSCObject);

		[DllImport("advapi32.dll", EntryPoint="OpenService")]
		public static extern global::System.IntPtr OpenService(global::System.IntPtr hSCManager, string serviceName, ServiceAccessRights desiredAccess);

		/// <summary>
		/// Only this and LockServiceDatabase set SetLastError, so Marshal.GetLastWin32Error is
		/// meaningful only after those two.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint="DeleteService", SetLastError=true)]
		public static extern bool DeleteService(global::System.IntPtr hService);

		/// <summary>
		/// Returns zero on failure; if the buffer is too small, pcbBytesNeeded gives the size to
		/// allocate before retrying.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint="QueryServiceConfig2")]
		public static extern int QueryServiceConfig2(global::System.IntPtr hService, ServiceConfig2InfoLevel dwInfoLevel, global::System.IntPtr lpBuffer, int cbBufSize, out int pcbBytesNeeded);

		[DllImport("advapi32.dll", EntryPoint="ChangeServiceConfig2")]
		public static extern int ChangeServiceConfig2(global::System.IntPtr hService, ServiceConfig2InfoLevel dwInfoLevel, global::System.IntPtr lpInfo);

		[DllImport("advapi32.dll", EntryPoint="LockServiceDatabase", SetLastError=true)]
		public static extern global::System.IntPtr LockServiceDatabase(global::System.IntPtr hSCManager);

		[DllImport("advapi32.dll", EntryPoint="UnlockServiceDatabase")]
		public static extern bool UnlockServiceDatabase(global::System.IntPtr hSCManager);

		/// <summary>
		/// Private constructor prevents instantiation.
		/// </summary>
		private NativeMethods()
		{
		}
	}
}
