/*
 * Turns one named privilege on in the running process's token and later restores it.
 * Privilege.Enable looks up the name's LUID and passes a one-entry TOKEN_PRIVILEGES to Adjust,
 * which opens the process token, applies the change and returns the state the token had before.
 * Revert feeds that saved state back through Adjust. A failed lookup, token open or adjustment
 * throws Win32Exception with the system error code.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	/// <summary>
	/// Enables a privilege (e.g. SeDebugPrivilege) in the current process token and puts back its
	/// earlier state on Revert.
	/// </summary>
	internal static class PrivilegeClass
	{
		private const int TOKEN_ADJUST_PRIVILEGES = 0x0020;
		private const int TOKEN_QUERY = 0x0008;
		private const int SE_PRIVILEGE_ENABLED = 0x0002;

		[StructLayout(LayoutKind.Sequential)]
		private struct LUID
		{
			public uint LowPart;
			public int HighPart;
		}

		/// <summary>
		/// Mirrors the native layout for exactly one privilege entry, so PrivilegeCount must stay
		/// 1.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct TOKEN_PRIVILEGES
		{
			public int PrivilegeCount;
			public LUID Luid;
			public int Attributes;
		}

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool OpenProcessToken(IntPtr processHandle, int desiredAccess, out IntPtr tokenHandle);

		[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode, EntryPoint = "LookupPrivilegeValueW")]
		private static extern bool LookupPrivilegeValue(string systemName, string name, out LUID luid);

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, ref TOKEN_PRIVILEGES newState, int bufferLength, ref TOKEN_PRIVILEGES previousState, out int returnLength);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr handle);

		internal sealed class Privilege
		{
			private readonly string name;
			private TOKEN_PRIVILEGES previousState;
			/// <summary>
			/// Set only after a successful Enable, so Revert does nothing if Enable was never
			/// called or threw.
			/// </summary>
			private bool enabled;

			public Privilege(string name)
			{
				this.name = name;
			}

			public void Enable()
			{
				previousState = Adjust(new TOKEN_PRIVILEGES { PrivilegeCount = 1, Luid = Lookup(name), Attributes = SE_PRIVILEGE_ENABLED });
				enabled = true;
			}

			public void Revert()
			{
				if (enabled)
				{
					Adjust(previousState);
					enabled = false;
				}
			}

			private static LUID Lookup(string privilegeName)
			{
				LUID luid;
				if (!LookupPrivilegeValue(null, privilegeName, out luid))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				return luid;
			}

			private static TOKEN_PRIVILEGES Adjust(TOKEN_PRIVILEGES newState)
			{
				IntPtr token;
				if (!OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out token))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				try
				{
					var previous = new TOKEN_PRIVILEGES();
					int length;
					// The struct's size is passed as the length of the previous-state buffer. The
					// token handle is closed in finally even when the adjustment throws.
					if (!AdjustTokenPrivileges(token, false, ref newState, Marshal.SizeOf(typeof(TOKEN_PRIVILEGES)), ref previous, out length))
					{
						throw new Win32Exception(Marshal.GetLastWin32Error());
					}
					return previous;
				}
				finally
				{
					CloseHandle(token);
				}
			}
		}
	}
}
