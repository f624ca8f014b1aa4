/*
 * Implements IBootstrapperEngine in memory: variables live in dictionaries keyed by name,
 * conditions are looked up rather than evaluated, and log messages are appended to a list the
 * tests read. The string getters follow the engine's size protocol: a buffer that is too small
 * gets E_MOREDATA and the needed size, so a caller can retry with that size. Calls that would
 * detect, plan, apply, elevate or change sources have no effect.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace ValteMex.NTM.BootstrapperBA.Tests
{
    /// <summary>
    /// Stands in for the Burn engine that hosts the bootstrapper application: it holds the bundle's variables,
    /// answers conditions as set, and records the log and the calls the application makes.
    /// </summary>
    internal class BurnEngine : IBootstrapperEngine
    {
        /// <summary>
        /// Returned when a variable name is not in its dictionary.
        /// </summary>
        private const int E_NOTFOUND = unchecked((int)0x80070490);
        /// <summary>
        /// Returned together with the needed length when the caller's buffer is too small.
        /// </summary>
        private const int E_MOREDATA = unchecked((int)0x800700EA);

        public readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
        public readonly Dictionary<string, long> Numerics = new Dictionary<string, long>();
        public readonly Dictionary<string, Version> Versions = new Dictionary<string, Version>();
        public readonly Dictionary<string, bool> Conditions = new Dictionary<string, bool>();
        public readonly List<string> Log = new List<string>();

        public void GetPackageCount(out int pcPackages)
        {
            // Always one package, whatever the bundle.
            pcPackages = 1;
        }

        public int GetVariableNumeric(string wzVariable, out long pllValue)
        {
            // When the name is missing, TryGetValue leaves the out value at 0.
            return Numerics.TryGetValue(wzVariable, out pllValue) ? 0 : E_NOTFOUND;
        }

        public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue)
        {
            string value;
            if (!Strings.TryGetValue(wzVariable, out value))
            {
                return E_NOTFOUND;
            }
            // pcchValue counts characters including the terminating null: for "NTM", a buffer of 3
            // is too small and the reply asks for 4, while a buffer of 4 or more gets the copy.
            if (pcchValue <= value.Length)
            {
                pcchValue = value.Length + 1;
                return E_MOREDATA;
            }
            // Writes the characters and the null into the caller's memory, which the size check
            // above has established holds at least value.Length + 1 chars.
            Marshal.Copy((value + "\0").ToCharArray(), 0, wzValue, value.Length + 1);
            return 0;
        }

        public int GetVariableVersion(string wzVariable, out long pqwValue)
        {
            Version version;
            pqwValue = 0;
            if (!Versions.TryGetValue(wzVariable, out version))
            {
                return E_NOTFOUND;
            }
            pqwValue = ((long)version.Major << 48) | ((long)version.Minor << 32) | ((long)version.Build << 16) | (long)version.Revision;
            return 0;
        }

        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            // No [Variable] references are resolved: the input comes back unchanged, so
            // "[ProgramFilesFolder]" stays literal.
            return EscapeString(wzIn, wzOut, ref pcchOut);
        }

        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            // Same size rule as GetVariableString, counting the null; on success the text is
            // appended to the builder rather than replacing its content.
            if (pcchOut <= wzIn.Length)
            {
                pcchOut = wzIn.Length + 1;
                return E_MOREDATA;
            }
            wzOut.Append(wzIn);
            return 0;
        }

        public void EvaluateCondition(string wzCondition, out bool pf)
        {
            // A condition that was never registered evaluates to false, the default that
            // TryGetValue leaves.
            Conditions.TryGetValue(wzCondition, out pf);
        }

        void IBootstrapperEngine.Log(LogLevel level, string wzMessage)
        {
            // The level is dropped and only the message text is kept, in call order.
            Log.Add(wzMessage);
        }

        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult)
        {
            pnResult = 0;
        }

        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult)
        {
            pnResult = 0;
        }

        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash)
        {
        }

        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath)
        {
        }

        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword)
        {
        }

        public void SetVariableNumeric(string wzVariable, long llValue)
        {
            Numerics[wzVariable] = llValue;
        }

        public void SetVariableString(string wzVariable, IntPtr wzValue)
        {
            // Reads a null-terminated UTF-16 string from the pointer, so values the application
            // sets can be read back from Strings.
            Strings[wzVariable] = Marshal.PtrToStringUni(wzValue);
        }

        /// <summary>
        /// Versions set by the application are not stored, unlike numerics and strings.
        /// </summary>
        public void SetVariableVersion(string wzVariable, long qwValue)
        {
        }

        public void CloseSplashScreen()
        {
        }

        public void Detect(IntPtr hwndParent)
        {
        }

        public void Plan(LaunchAction action)
        {
        }

        public int Elevate(IntPtr hwndParent)
        {
            // Reports success (0) and has no other effect.
            return 0;
        }

        public void Apply(IntPtr hwndParent)
        {
        }

        public void Quit(int dwExitCode)
        {
        }

        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout)
        {
        }
    }
}
