/*
 * Pulls the assembly part out of an assembly-qualified type name by splitting it on commas; both
 * methods reject null or empty names and names with too few parts.
 */
using System;

namespace ValteMex.JobEngine
{
	internal static class TypeNameUtil
	{
		public static string GetAssemblyName(string typeName)
		{
			if (typeName == null)
				throw new ArgumentNullException("typeName");

			if (typeName.Length == 0)
				throw new ArgumentException("type name is empty", "typeName");

			string[] components = typeName.Split(',');
			if (components.Length == 1)
				throw new ArgumentException(String.Format("type {0} is not an assembly qualified name",
					typeName), "typeName");

			// Keeps only the simple assembly name: "Ns.T, MyAsm, Culture=neutral" gives "MyAsm".
			string assemblyName = components[1].Trim();
			return assemblyName;
		}

		public static string GetAssemblyFullName(string typeName)
		{
			if (typeName == null)
				throw new ArgumentNullException("typeName");

			if (typeName.Length == 0)
				throw new ArgumentException("type name is empty", "typeName");

			string[] components = typeName.Split(',');
			if (components.Length <= 2)
				throw new ArgumentException(
					String.Format("type {0} is not an assembly fully qualified name", typeName), "typeName");

			// Returns everything after the first comma, so "Ns.T, MyAsm, Culture=neutral" gives
			// "MyAsm, Culture=neutral".
			string assemblyName = typeName.Substring(components[0].Length + 1).Trim();
			return assemblyName;
		}
	}
}
