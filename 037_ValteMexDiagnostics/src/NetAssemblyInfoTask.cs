/*
 * Fills the CSV of the base AssemblyInfoTask: WriteHeader writes the six column names, and
 * WriteFile writes one row per file from its assembly identity.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Lists the .NET assembly identity of the matching files; files that are no .NET assemblies
    /// are left out.
    /// </summary>
    class NetAssemblyInfoTask : AssemblyInfoTask
    {
        public NetAssemblyInfoTask(XmlNode node)
            : base(node)
        {
        }

        protected override void WriteHeader(StreamWriter csvFile)
        {
            csvFile.WriteLine("File,AssemblyName,Version,Culture,PublicKeyToken,ProcessorArchitecture");
        }

        protected override void WriteFile(StreamWriter csvFile, string file)
        {
            AssemblyName name;
            try
            {
                // GetAssemblyName reads the identity from the file without loading the assembly.
                name = AssemblyName.GetAssemblyName(file);
            }
            catch (BadImageFormatException)
            {
                // Only BadImageFormatException is caught, so no row is written for that file;
                // other errors propagate to the caller.
                return;
            }

            byte[] token = name.GetPublicKeyToken();
            DiagnosticsHelper.AddCsvEntry(csvFile, file);
            DiagnosticsHelper.AddCsvEntry(csvFile, name.FullName);
            DiagnosticsHelper.AddCsvEntry(csvFile, name.Version == null ? string.Empty : name.Version.ToString());
            DiagnosticsHelper.AddCsvEntry(csvFile, string.IsNullOrEmpty(name.CultureName) ? "neutral" : name.CultureName);
            // For example, token bytes 0xB7 0x7A give "B7-7A", then "b77a"; a missing or empty
            // token is written as "null".
            DiagnosticsHelper.AddCsvEntry(csvFile, token == null || token.Length == 0 ? "null" : BitConverter.ToString(token).Replace("-", string.Empty).ToLowerInvariant());
            DiagnosticsHelper.AddCsvEntry(csvFile, name.ProcessorArchitecture.ToString());
            csvFile.WriteLine();
        }
    }
}
