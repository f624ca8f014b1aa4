/*
 * Carries one plug-in's poll output: its module name and raw bytes.
 */
using System;

namespace ValteMex.VIM.Contract
{
    [Serializable]
    public class VmwarePollingExtensionResult
    {
        public string ModuleName { get; set; }
        public byte[] Result { get; set; }
    }
}
