using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ValteMex.Common.Utility
{
	/// <summary>
	/// Helper class for managing particular password management requirement
	/// </summary>
	public class SecureStringHelper
	{
		/// <summary>
		/// Gets passwords in clear text format from the passed in SecureString
		/// </summary>
		/// <param name="secureString"></param>
		/// <returns></returns>
		public static string GetClearTextPassword(SecureString secureString)
		{
			IntPtr unmanagedString = IntPtr.Zero;
			try
			{
				unmanagedString = Marshal.SecureStringToBSTR(secureString);
				return Marshal.PtrToStringBSTR(unmanagedString);
			}
			finally
			{
				// Zeroes the unmanaged BSTR copy before freeing it, even when the conversion
				// throws. The returned managed string stays in clear text.
				Marshal.ZeroFreeBSTR(unmanagedString);
			}
		}

		/// <summary>
		/// Sets the clear text password into a SecureString
		/// </summary>
		/// <param name="clearTestPassword"></param>
		/// <returns></returns>
		public static SecureString SetClearTextPassword(string clearTestPassword)
		{
			SecureString ss = new SecureString();
			// A null argument throws here. The result is left writable.
			foreach (char item in clearTestPassword.ToCharArray())
				ss.AppendChar(item);
			return ss;
		}
	}
}
