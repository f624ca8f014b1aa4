using System;
using System.Runtime.InteropServices;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// Loads a native library from a full path, so later imports of that library name bind to it.
	/// </summary>
	internal static class LibraryLoader
	{
		[DllImport("kernel32", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr LoadLibrary(string fileName);

		[DllImport("kernel32", EntryPoint = "FreeLibrary", SetLastError = true)]
		private static extern bool FreeLibrary(IntPtr module);

		/// <summary>
		/// Returns the module handle, or IntPtr.Zero when the library cannot be loaded.
		/// </summary>
		public static IntPtr LoadLibraryIntoProcess(string path)
		{
			IntPtr module = LoadLibrary(path);
			if (module == IntPtr.Zero && SNMPLog.IsLogEnabled("Error"))
				SNMPLog.LogMessage("Error", String.Format("LoadLibrary failed for {0}, error {1}", path, Marshal.GetLastWin32Error()));
			return module;
		}

		public static void FreeLibraryFromProcess(IntPtr module)
		{
			FreeLibrary(module);
		}
	}
}
